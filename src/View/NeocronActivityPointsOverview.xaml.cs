/*
 * Code-behind for the overview control; it only loads the XAML layout, and the plugin assigns
 * MainViewModel as DataContext.
 */
using System.Windows;
using System.Windows.Controls;

namespace NeocronSuite.Plugins.NeocronActivityPoints.View
{
    /// <summary>
    /// Interaction logic for NeocronActivityPointsOverView.xaml
    /// </summary>
    public partial class NeocronActivityPointsOverView : UserControl
    {
        public NeocronActivityPointsOverView()
        {
            InitializeComponent();
        }
    }
}

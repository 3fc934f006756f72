// Stand-ins for the two UI libraries the plug-in uses: the command and image helpers of
// uneX.Hurricane.Xaml, and the ribbon control library (plain types the host's ribbon is made of).
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace uneX.Hurricane.Xaml
{
    /// <summary>
    /// A command that is always executable and raises OnExecution when executed.
    /// </summary>
    public class UiCommand : ICommand
    {
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public event EventHandler<UiCommandEventArgs<object>> OnExecution;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            OnExecution?.Invoke(this, new UiCommandEventArgs<object>());
        }
    }

    public class UiCommandEventArgs<T> : EventArgs
    {
    }

    public static class ImageSourceHelper
    {
        /// <summary>
        /// Loads the image resource at path (e.g. "/Assets/Icons/x.png") from the calling assembly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetResourceImage(string path)
        {
            var assemblyName = Assembly.GetCallingAssembly().GetName().Name;
            return new BitmapImage(new Uri("pack://application:,,,/" + assemblyName + ";component" + path));
        }
    }
}

namespace Microsoft.Windows.Controls.Ribbon
{
    public class Ribbon
    {
    }

    public class RibbonTab
    {
    }
}

/*
 * Plugin entry point that the suite host drives. The constructor sets the plugin's identity and
 * icon and turns off the host's standard UI creation. Start then builds MainViewModel, binds it to
 * the overview control, registers that control as a pane and adds a ribbon button that toggles the
 * pane. CommunicationManager must be assigned before Start, because Start calls it straight away.
 */
using System;
using System.Reflection;
using System.Windows.Media;
using Microsoft.Windows.Controls.Ribbon;
using NeocronSuite.Contracts;
using NeocronSuite.Contracts.Messages;
using NeocronSuite.Contracts.ViewModels;
using NeocronSuite.Plugins.NeocronActivityPoints.View;
using NeocronSuite.Plugins.NeocronActivityPoints.ViewModel;
using uneX.Hurricane.Xaml;

namespace NeocronSuite.Plugins.NeocronActivityPoints
{
    public class NeocronActivityPointsPlugin : INeocronSuitePlugin
    {
        private MainViewModel _mainViewModel;
        private DockManagerPaneViewModel _paneViewModel;

        public NeocronActivityPointsPlugin()
        {
            Name = "NCAP Plugin";
            DisplayName = "Neocron Activity Points";
            // Version is read from this assembly's metadata, so it follows the assembly version.
            Version = GetType().Assembly.GetName().Version;
            // A failure to load the icon resource is caught so construction still succeeds; Icon
            // then stays null and null is what CreateView and CreateRibbonButton receive.
            try
            {
                Icon = ImageSourceHelper.GetResourceImage(@"/Assets/Icons/ncap.png");
            }
            catch (Exception)
            {
            }
            SupressStandardUiCreation = true;
        }

        #region INeocronSuitePlugin Members

        public Ribbon RibbonBar { get; set; }
        public string Name { get; private set; }
        public string DisplayName { get; private set; }
        public Version Version { get; private set; }
        public ImageSource Icon { get; private set; }
        public IHostCommunicationManager CommunicationManager { get; set; }
        public bool SupressStandardUiCreation { get; set; }

        public void Start()
        {
            _mainViewModel = new MainViewModel(this);
            var neocronActivityPointsOverView =
                new NeocronActivityPointsOverView { DataContext = _mainViewModel };
            // The user cannot close the pane; the ribbon button below shows and hides it instead.
            _paneViewModel = CommunicationManager.CreateView("Neocron Activity Points", neocronActivityPointsOverView,
                Icon, "", allowClose: false);

            var gmToolsTab = CommunicationManager.GeneralTab();
            CommunicationManager.CreateRibbonButton(gmToolsTab, "Neocron Activity Points", Icon,
                x => { _paneViewModel.IsVisible = !_paneViewModel.IsVisible; });
        }

        public void Stop()
        {
        }

        public void Show()
        {
        }

        public void Hide()
        {
        }

        public void HandlePluginMessage(INeocronSuitePluginMessage pluginMessage)
        {
        }

        public CanHandleRequestResult CanHandleMessage(INeocronSuitePluginMessage pluginMessage)
        {
            return null;
        }

        public void SaveNow()
        {
        }

        #endregion
    }
}

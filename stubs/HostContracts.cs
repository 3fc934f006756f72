// Stand-in for the host program's plug-in contracts: only the members this plug-in uses.
using System;
using System.Windows.Media;
using Microsoft.Windows.Controls.Ribbon;
using NeocronSuite.Contracts.Messages;
using NeocronSuite.Contracts.ViewModels;

namespace NeocronSuite.Contracts
{
    /// <summary>
    /// What the host reads from and calls on a plug-in it loads.
    /// </summary>
    public interface INeocronSuitePlugin
    {
        Ribbon RibbonBar { get; set; }
        string Name { get; }
        string DisplayName { get; }
        Version Version { get; }
        ImageSource Icon { get; }
        IHostCommunicationManager CommunicationManager { get; set; }
        bool SupressStandardUiCreation { get; set; }
        void Start();
        void Stop();
        void Show();
        void Hide();
        void HandlePluginMessage(INeocronSuitePluginMessage pluginMessage);
        CanHandleRequestResult CanHandleMessage(INeocronSuitePluginMessage pluginMessage);
        void SaveNow();
    }

    /// <summary>
    /// The host's side that a plug-in asks for panes and ribbon buttons.
    /// </summary>
    public interface IHostCommunicationManager
    {
        DockManagerPaneViewModel CreateView(string title, object content, ImageSource icon, string contentId,
            bool allowClose);

        RibbonTab GeneralTab();

        void CreateRibbonButton(RibbonTab tab, string label, ImageSource icon, Action<object> action);
    }

    public class CanHandleRequestResult
    {
    }
}

namespace NeocronSuite.Contracts.Messages
{
    using NeocronSuite.Contracts.Exceptions;
    using NeocronSuite.Contracts.PluginEnums;

    public interface INeocronSuitePluginMessage
    {
        INeocronSuitePlugin Source { get; set; }
        Guid Identifier { get; set; }
        PluginMessageTypeState State { get; set; }
        PluginMessageType Type { get; set; }
        PluginException Exception { get; set; }
        object Context { get; set; }
    }
}

namespace NeocronSuite.Contracts.Exceptions
{
    public class PluginException : Exception
    {
    }
}

namespace NeocronSuite.Contracts.PluginEnums
{
    public enum PluginMessageType
    {
    }

    public enum PluginMessageTypeState
    {
    }
}

namespace NeocronSuite.Contracts.ViewModels
{
    /// <summary>
    /// A docked pane the host made for a plug-in's content.
    /// </summary>
    public class DockManagerPaneViewModel
    {
        public bool IsVisible { get; set; }
        public string Title { get; set; }
        public object Content { get; set; }
        public ImageSource Icon { get; set; }
        public bool AllowClose { get; set; }
    }
}

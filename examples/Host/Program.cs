// The host's part, as the host program does it: log a game master in, start the plug-in, press its
// ribbon button and show its pane. WPF: runs on Windows only.
using System;
using System.Windows;
using NeocronSuite.Core.SessionManagement;
using NeocronSuite.Host;
using NeocronSuite.Plugins.NeocronActivityPoints;

namespace NeocronActivityPoints.Examples.Host
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var application = new Application();
            SessionManager.Instance.Login(new SessionDetails { Token = "example", RequestSucceeded = true, IsGameMaster = true });

            var communicationManager = new HostCommunicationManager();
            var plugin = new NeocronActivityPointsPlugin { CommunicationManager = communicationManager };
            plugin.Start();
            communicationManager.RibbonButtons[0].Press();

            var pane = communicationManager.Panes[0];
            application.Run(new Window { Title = plugin.DisplayName, Icon = pane.Icon, Content = pane.Content });
        }
    }
}

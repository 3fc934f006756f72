// Stand-in for the host program's side of IHostCommunicationManager (a host program: plain). It
// keeps the panes and ribbon buttons a plug-in asks for; pressing a kept button runs its action.
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Microsoft.Windows.Controls.Ribbon;
using NeocronSuite.Contracts;
using NeocronSuite.Contracts.ViewModels;

namespace NeocronSuite.Host
{
    public class HostCommunicationManager : IHostCommunicationManager
    {
        private readonly RibbonTab _generalTab = new RibbonTab();

        public List<DockManagerPaneViewModel> Panes { get; } = new List<DockManagerPaneViewModel>();

        public List<HostRibbonButton> RibbonButtons { get; } = new List<HostRibbonButton>();

        public DockManagerPaneViewModel CreateView(string title, object content, ImageSource icon, string contentId,
            bool allowClose)
        {
            var pane = new DockManagerPaneViewModel { Title = title, Content = content, Icon = icon, AllowClose = allowClose };
            Panes.Add(pane);
            return pane;
        }

        public RibbonTab GeneralTab()
        {
            return _generalTab;
        }

        public void CreateRibbonButton(RibbonTab tab, string label, ImageSource icon, Action<object> action)
        {
            RibbonButtons.Add(new HostRibbonButton { Tab = tab, Label = label, Icon = icon, Action = action });
        }
    }

    public class HostRibbonButton
    {
        public RibbonTab Tab { get; set; }
        public string Label { get; set; }
        public ImageSource Icon { get; set; }
        public Action<object> Action { get; set; }

        public void Press()
        {
            Action(this);
        }
    }
}

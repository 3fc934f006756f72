/*
 * Bindable row for one game character, shown beside the account it belongs to. Each property
 * setter stores the value and raises a change notification, and Update fills the row from a
 * Character DTO through CharacterHelper. MainViewModel's search creates one row per online
 * character and attaches it to UserRecordViewModel.Character. The session and closing hooks do
 * nothing here.
 */
using System;
using System.ComponentModel;
using Neocron.Pegasus.Data.Dto;
using Neocron.Pegasus.Data.Dto.Links;
using NeocronSuite.Core.AccountManagement;
using NeocronSuite.Core.EventArgs;
using NeocronSuite.Plugins.NeocronActivityPoints.Helper;
using NeocronSuite.Plugins.NeocronActivityPoints.Services;

namespace NeocronSuite.Plugins.NeocronActivityPoints.ViewModel
{
    /// <summary>
    /// DisplayName gives the type a readable caption for UI that reads System.ComponentModel
    /// attributes.
    /// </summary>
    [DisplayName("Character Record")]
    public class CharacterRecordViewModel : Core.ViewModels.ManagedViewModel<CharacterRecordViewModel>
    {
        private int _id;
        private string _name;
        private bool _isOnline;
        private string _world;
        private DateTime _lastConnectTime;
        private bool _isSelected;

        private NcapService NcapService { get; set; }

        public int Id
        {
            get { return _id; }
            set
            {
                _id = value;
                Notify(() => Id);
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                Notify(() => Name);
            }
        }

        public bool IsOnline
        {
            get { return _isOnline; }
            set
            {
                _isOnline = value;
                Notify(() => IsOnline);
            }
        }

        public DateTime LastConnectTime
        {
            get { return _lastConnectTime; }
            set
            {
                _lastConnectTime = value;
                Notify(() => LastConnectTime);
            }
        }

        /// <summary>
        /// Browsable(false) hides this from property-grid listings; it notifies by literal name, so
        /// renaming the property means changing this string too.
        /// </summary>
        [Browsable(false)]
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                Notify("IsSelected");
            }
        }

        /// <summary>
        /// Construction also creates an NcapService instance for this row.
        /// </summary>
        public CharacterRecordViewModel()
        {
            Initialize();
        }

        private void Initialize()
        {
            InitializePropertys();
        }

        private void InitializePropertys()
        {
            NcapService = new NcapService();
        }

        protected override void ApplicationIsClosing(AppClosingEventArgs appClosingEventArgs)
        {
        }

        protected override void LoginHasChanged(LoginHasChangedEventArgs loginHasChangedEventArgs)
        {
        }

        protected override void HasVerifiedSession(SessionVerifiationEventArgs sessionVerifiationEvent)
        {
        }

        /// <summary>
        /// Filling is handed to CharacterHelper with this instance as the target; the DTO reference
        /// is not stored here.
        /// </summary>
        public void Update(Character characterData)
        {
            CharacterHelper.ConvertToCharacterRecord(characterData, this);
        }
    }
}

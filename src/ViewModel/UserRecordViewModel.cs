/*
 * Bindable row for one account in the search results, together with the online character that led
 * to it. Most properties store a value and raise a change notification; AccountId, Password,
 * AccountName, CustomerId and DetailId are plain auto-properties without notification. Update
 * fills the row from an AccountData DTO through AccountHelper. Grant builds a points transaction
 * for the account and sends it through NcapService. MainViewModel creates the rows during a search
 * and calls Grant for each selected one.
 */
using System;
using System.ComponentModel;
using Neocron.Pegasus.Data.Dto;
using Neocron.Pegasus.Data.Dto.Links;
using NeocronSuite.Core.AccountManagement;
using NeocronSuite.Core.EventArgs;
using NeocronSuite.Core.ProductManagement;
using NeocronSuite.Plugins.NeocronActivityPoints.Helper;
using NeocronSuite.Plugins.NeocronActivityPoints.Services;

namespace NeocronSuite.Plugins.NeocronActivityPoints.ViewModel
{
    /// <summary>
    /// Readable caption for UI that reads System.ComponentModel attributes.
    /// </summary>
    [DisplayName("User Record")]
    public class UserRecordViewModel : Core.ViewModels.ManagedViewModel<UserRecordViewModel>
    {
        private string _name;
        private string _surname;
        private string _street;
        private string _streetNumber;
        private string _zip;
        private string _city;
        private string _email;
        private string _cdKey;
        private string _telephone;
        private string _title;
        private string _country;
        private int _forum;
        private CharacterRecordViewModel _character;
        private bool _editMode;
        private bool _isBanned;
        private bool _isSelected;
        private byte[] _gmFlags;
        private DateTime _bannedDate;
        private DateTime _lastCreateTime;
        private DateTime _expireDate;
        private DateTime _startDate;
        private DateTime _lastConnectTime;
        private sbyte _paymentplan;
        private int _gamepoints;
        private string _online;
        private string _recoveryToken;
        private CharacterRecordViewModel _selectedCharacterRecord;

        /// <summary>
        /// Per-row service instance, used only by Grant.
        /// </summary>
        private NcapService NcapService { get; set; }

        /// <summary>
        /// Changing an element of the stored array raises no notification; only assigning a new
        /// array does.
        /// </summary>
        public byte[] GmFlags
        {
            get { return _gmFlags; }
            set
            {
                _gmFlags = value;
                Notify(() => GmFlags);
            }
        }

        /// <summary>
        /// Checked state that MainViewModel.GatherSelectedAccounts uses to pick grant targets; it
        /// is hidden from property-grid listings and notifies by literal name, so a rename means
        /// changing this string too.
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
        /// MainViewModel passes this to Grant as the account to credit; setting it raises no change
        /// notification, so bound UI won't refresh.
        /// </summary>
        public int AccountId { get; set; }

        /// <summary>
        /// Like AccountName, CustomerId and DetailId, this is a plain auto-property with no change
        /// notification.
        /// </summary>
        public string Password { get; set; }

        public string AccountName { get; set; }

        /// <summary>
        /// Name, Surname and the address fields below are filled by Update, and each raises a
        /// change notification when set.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                Notify(() => Name);
            }
        }

        public string Surname
        {
            get { return _surname; }
            set
            {
                _surname = value;
                Notify(() => Surname);
            }
        }

        public string Street
        {
            get { return _street; }
            set
            {
                _street = value;
                Notify(() => Street);
            }
        }

        public string StreetNumber
        {
            get { return _streetNumber; }
            set
            {
                _streetNumber = value;
                Notify(() => StreetNumber);
            }
        }

        public string Zip
        {
            get { return _zip; }
            set
            {
                _zip = value;
                Notify(() => Zip);
            }
        }

        public string City
        {
            get { return _city; }
            set
            {
                _city = value;
                Notify(() => City);
            }
        }

        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                Notify(() => Email);
            }
        }

        public string CdKey
        {
            get { return _cdKey; }
            set
            {
                _cdKey = value;
                Notify(() => CdKey);
            }
        }

        public string Telephone
        {
            get { return _telephone; }
            set
            {
                _telephone = value;
                Notify(() => Telephone);
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                Notify(() => Title);
            }
        }

        public string Country
        {
            get { return _country; }
            set
            {
                _country = value;
                Notify(() => Country);
            }
        }

        /// <summary>
        /// The DateTime properties hold whatever Update copies in, or default(DateTime) if never
        /// set.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                Notify(() => StartDate);
            }
        }

        public DateTime ExpireDate
        {
            get { return _expireDate; }
            set
            {
                _expireDate = value;
                Notify(() => ExpireDate);
            }
        }

        public DateTime BannedDate
        {
            get { return _bannedDate; }
            set
            {
                _bannedDate = value;
                Notify(() => BannedDate);
            }
        }

        public DateTime LastCreateTime
        {
            get { return _lastCreateTime; }
            set
            {
                _lastCreateTime = value;
                Notify(() => LastCreateTime);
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

        public sbyte Paymentplan
        {
            get { return _paymentplan; }
            set
            {
                _paymentplan = value;
                Notify(() => Paymentplan);
            }
        }

        /// <summary>
        /// Grant doesn't change this, so the shown value stays as loaded until the row is updated
        /// again.
        /// </summary>
        public int Gamepoints
        {
            get { return _gamepoints; }
            set
            {
                _gamepoints = value;
                Notify(() => Gamepoints);
            }
        }

        public int Forum
        {
            get { return _forum; }
            set
            {
                _forum = value;
                Notify(() => Forum);
            }
        }

        /// <summary>
        /// Kept as a string; the search's online test compares the character's Online field to "1",
        /// not this one.
        /// </summary>
        public string Online
        {
            get { return _online; }
            set
            {
                _online = value;
                Notify(() => Online);
            }
        }

        public string RecoveryToken
        {
            get { return _recoveryToken; }
            set
            {
                _recoveryToken = value;
                Notify(() => RecoveryToken);
            }
        }

        /// <summary>
        /// Set by MainViewModel's search to the online character that led to this account.
        /// </summary>
        public CharacterRecordViewModel Character
        {
            get { return _character; }
            set
            {
                _character = value;
                Notify(() => Character);
            }
        }

        /// <summary>
        /// Kept separately from Character; setting one does not change the other.
        /// </summary>
        public CharacterRecordViewModel SelectedCharacterRecord
        {
            get { return _selectedCharacterRecord; }
            set
            {
                _selectedCharacterRecord = value;
                Notify(() => SelectedCharacterRecord);
            }
        }

        public bool EditMode
        {
            get { return _editMode; }
            set
            {
                _editMode = value;
                Notify(() => EditMode);
            }
        }

        public bool IsBanned
        {
            get { return _isBanned; }
            set
            {
                _isBanned = value;
                Notify(() => IsBanned);
            }
        }

        public int CustomerId { get; set; }

        public int DetailId { get; set; }

        /// <summary>
        /// Construction creates the row's own NcapService and sets EditMode to false.
        /// </summary>
        public UserRecordViewModel()
        {
            Initialize();
        }

        private void Initialize()
        {
            InitializePropertys();
            InitializeCommands();
        }

        private void InitializePropertys()
        {
            NcapService = new NcapService();
            EditMode = false;
        }

        private void InitializeCommands()
        {
        }

        /// <summary>
        /// Filling is handed to AccountHelper with this instance as the target; the DTO reference
        /// is not stored here.
        /// </summary>
        public void Update(AccountData accountData)
        {
            AccountHelper.ConvertToUserRecord(accountData, this);
        }

        /// <summary>
        /// The overridden session and closing hooks do nothing for a row.
        /// </summary>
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
        /// Sends one transaction of ammount points of the given product to accountId and returns
        /// the backend result. product must be non-null, since its Flags and Identifier are read
        /// without a check, and product.Identifier must parse as a GUID or Guid.Parse throws
        /// FormatException.
        /// </summary>
        public BasicResult Grant(int accountId, Products product, string reason, int ammount)
        {
            // result stays null unless EnsureSession runs the callback before it returns, so
            // callers must handle a null result.
            BasicResult result = null;

            EnsureSession(x =>
            {
                // Example: accountId 4711 with ammount 50 gives Amount 50 and AccountIdentifier
                // "4711"; Flags are copied from the product unchanged.
                var transaction = new AddTransactionRequest
                {
                    Amount = ammount,
                    Flags = product.Flags,
                    ProductIdentifier = Guid.Parse(product.Identifier),
                    AccountIdentifier = accountId.ToString(),
                    Reason = reason
                };
                // On a failed request NcapService returns a fresh BasicResult instead of the
                // backend's, so the failure details don't reach the caller.
                result = NcapService.GrantNcapPoints(Session.CurrentSession, transaction);
            });

            return result;
        }
    }
}

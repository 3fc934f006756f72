/*
 * View model behind the activity-points pane: it loads the server list and product catalogue,
 * searches for online characters on a world and resolves their accounts, and grants points to the
 * chosen accounts. Backend work runs inside DoBusyAction and EnsureSession, and collection updates
 * go back through ExecuteInUiThread at background priority. UserRecords holds the search results
 * and SelectedRecords the grant targets, rebuilt on each grant. Product, Reason and Ammount are
 * the grant parameters. IsUnlocked follows the session's game-master status.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using Neocron.Pegasus.Data.Dto;
using Neocron.Pegasus.Data.Dto.Links;
using NeocronSuite.Core.AccountManagement;
using NeocronSuite.Core.CharacterManagement;
using NeocronSuite.Core.EnvironmentManagement;
using NeocronSuite.Core.Services;
using NeocronSuite.Plugins.NeocronActivityPoints.Services;
using uneX.Hurricane.Xaml;
using CommunicationResult = NeocronSuite.Core.ProductManagement.CommunicationResult;

namespace NeocronSuite.Plugins.NeocronActivityPoints.ViewModel
{
    public class MainViewModel : Core.ViewModels.ManagedViewModel<MainViewModel>
    {
        private int _Ammount;
        private bool _isFetchingUserRecords;
        private bool _isUnlocked;
        private NeocronActivityPointsPlugin _neocronActivityPointsPlugin;
        private Products _Product;
        private ObservableCollection<Products> _Products;
        private string _Reason;
        private string _searchMode;
        private List<string> _searchModes;
        private string _searchTerm;
        private ObservableCollection<UserRecordViewModel> _selectedRecords;
        private UserRecordViewModel _selectedUserRecord;
        private string _server;
        private ObservableCollection<string> _servers;
        private ObservableCollection<UserRecordViewModel> _userRecords;

        /// <summary>
        /// Number of points per account for a grant; RequestAccountAction sends nothing unless it
        /// is above zero.
        /// </summary>
        public int Ammount
        {
            get { return _Ammount; }
            set
            {
                _Ammount = value;
                Notify(() => Ammount);
            }
        }

        public UiCommand GrantCommand { get; set; }

        public bool IsFetchingUserRecords
        {
            get { return _isFetchingUserRecords; }
            set
            {
                _isFetchingUserRecords = value;
                Notify(() => IsFetchingUserRecords);
            }
        }

        /// <summary>
        /// True only while the latest session event reported a successful request by a game master;
        /// InitializePropertys starts it as true.
        /// </summary>
        public bool IsUnlocked
        {
            get { return _isUnlocked; }
            set
            {
                _isUnlocked = value;
                Notify(() => IsUnlocked);
            }
        }

        public Products Product
        {
            get { return _Product; }
            set
            {
                _Product = value;
                Notify(() => Product);
            }
        }

        public ObservableCollection<Products> Products
        {
            get { return _Products; }
            set
            {
                _Products = value;
                Notify(() => Products);
            }
        }

        public string Reason
        {
            get { return _Reason; }
            set
            {
                _Reason = value;
                Notify(() => Reason);
            }
        }

        public UiCommand SearchCommand { get; set; }

        public string SearchTerm
        {
            get { return _searchTerm; }
            set
            {
                _searchTerm = value;
                Notify(() => SearchTerm);
            }
        }

        /// <summary>
        /// Grant targets, rebuilt from UserRecords by GatherSelectedAccounts each time GrantCommand
        /// runs, so changes made to it between grants are discarded.
        /// </summary>
        public ObservableCollection<UserRecordViewModel> SelectedRecords
        {
            get { return _selectedRecords; }
            set
            {
                _selectedRecords = value;
                Notify(() => SelectedRecords);
            }
        }

        /// <summary>
        /// The single highlighted row, used as the grant target only when no row is checked.
        /// </summary>
        public UserRecordViewModel SelectedUserRecord
        {
            get { return _selectedUserRecord; }
            set
            {
                _selectedUserRecord = value;
                Notify(() => SelectedUserRecord);
            }
        }

        /// <summary>
        /// Server name used by both the search and the account lookups; defaults to the first
        /// listed server after InitializeData.
        /// </summary>
        public string Server
        {
            get { return _server; }
            set
            {
                _server = value;
                Notify(() => Server);
            }
        }

        public ObservableCollection<string> Servers
        {
            get { return _servers; }
            set
            {
                _servers = value;
                Notify(() => Servers);
            }
        }

        public ObservableCollection<UserRecordViewModel> UserRecords
        {
            get { return _userRecords; }
            set
            {
                _userRecords = value;
                Notify(() => UserRecords);
            }
        }

        private NcapService NcapService { get; set; }

        public MainViewModel(NeocronActivityPointsPlugin neocronActivityPointsPlugin)
        {
            _neocronActivityPointsPlugin = neocronActivityPointsPlugin;
            Initialize();
        }

        protected override void ApplicationIsClosing(Core.EventArgs.AppClosingEventArgs appClosingEventArgs)
        {
        }

        /// <summary>
        /// Unlocking needs both a successful session request and game-master rights; any other
        /// outcome locks the pane.
        /// </summary>
        protected override void HasVerifiedSession(
            Core.EventArgs.SessionVerifiationEventArgs sessionVerifiationEvent)
        {
            if (sessionVerifiationEvent.Session.RequestSucceeded && sessionVerifiationEvent.Session.IsGameMaster)
            {
                IsUnlocked = true;
            }
            else
            {
                IsUnlocked = false;
            }
        }

        /// <summary>
        /// Same rule as HasVerifiedSession, applied when the login changes.
        /// </summary>
        protected override void LoginHasChanged(Core.EventArgs.LoginHasChangedEventArgs loginHasChangedEventArgs)
        {
            if (loginHasChangedEventArgs.Session.RequestSucceeded && loginHasChangedEventArgs.Session.IsGameMaster)
            {
                IsUnlocked = true;
            }
            else
            {
                IsUnlocked = false;
            }
        }

        /// <summary>
        /// Checked rows take precedence over the highlighted row. Example: with three rows and two
        /// checked, there are two targets; with none checked and one highlighted, that row is the
        /// only target; with neither, the list stays empty and no grant is sent.
        /// </summary>
        private void GatherSelectedAccounts()
        {
            // Clearing first keeps targets from an earlier grant from being granted again.
            SelectedRecords.Clear();
            var selectedItems = UserRecords.Where(userRecordViewModel => userRecordViewModel.IsSelected);
            foreach (var userRecordViewModel in selectedItems)
            {
                SelectedRecords.Add(userRecordViewModel);
            }

            if (SelectedRecords.Count == 0 && SelectedUserRecord != null)
                SelectedRecords.Add(SelectedUserRecord);
        }

        private void GrantCommand_OnExecution(object sender, UiCommandEventArgs<object> e)
        {
            RequestAccountAction(NeocronActivityPointsActions.Grant);
        }

        /// <summary>
        /// InitializeData calls NcapService, so InitializeServices must run before it.
        /// SelectedRecords must exist before GrantCommand executes, because GatherSelectedAccounts
        /// clears it without a null check.
        /// </summary>
        private void Initialize()
        {
            InitializePropertys();
            InitializeServices();
            InitializeCommands();
            InitializeData();

            SelectedRecords = new ObservableCollection<UserRecordViewModel>();
        }

        private void InitializeCommands()
        {
            SearchCommand = new UiCommand();
            SearchCommand.OnExecution += SearchCommand_OnExecution;

            GrantCommand = new UiCommand();
            GrantCommand.OnExecution += GrantCommand_OnExecution;
        }

        /// <summary>
        /// Loads the server list and products once, at construction. Example: categories "Retail",
        /// "TEST" and "dev" yield two names, since the category is lowercased before matching.
        /// </summary>
        private void InitializeData()
        {
            DoBusyAction(
                () =>
                {
                    EnsureSession(
                        x =>
                        {
                            var serverResult = NeocronBackend.EnvironmentManagement.GetInfrastructure(x.CurrentSession.Token);
                            // If the infrastructure can't be fetched, the method returns early and
                            // leaves Servers, Server and Products unset.
                            if (serverResult.RequestSucceeded == false)
                                return;
                            var serverNames = serverResult.ServerConfigurations
                                .Where(server => server.Category.ToLower() == "retail" || server.Category.ToLower() == "test")
                                .Select(server => server.Name).ToList();
                            var products = NcapService.GetProducts(Session.CurrentSession);
                            // The bound collections are replaced on the UI thread; Server becomes
                            // null when no server qualified.
                            ExecuteInUiThread(
                                () =>
                                {
                                    Servers = new ObservableCollection<string>(serverNames);
                                    Server = Servers.FirstOrDefault();
                                    Products = new ObservableCollection<Products>(products);
                                }, DispatcherPriority.Background);
                        }
                    );
                });
        }

        private void InitializePropertys()
        {
            UserRecords = new ObservableCollection<UserRecordViewModel>();
            // The pane starts unlocked until the first session event decides.
            IsUnlocked = true;
        }

        private void InitializeServices()
        {
            NcapService = new NcapService();
        }

        /// <summary>
        /// Targets are gathered on the calling thread before the busy action, so the selection is
        /// fixed at the moment the command runs.
        /// </summary>
        private void RequestAccountAction(NeocronActivityPointsActions action)
        {
            GatherSelectedAccounts();

            DoBusyAction(
                () =>
                {
                    EnsureSession(x =>
                    {
                        // All four conditions must hold or nothing is sent, e.g. an empty reason
                        // or an Ammount of 0 makes the grant do nothing.
                        if (SelectedRecords.Any() && Product != null && !string.IsNullOrEmpty(Reason) && Ammount > 0)
                        {
                            foreach (var selectedUserRecord in SelectedRecords)
                            {
                                // Each record grants on its own using its own AccountId; the
                                // returned results aren't checked, so one failed grant doesn't
                                // stop the rest.
                                selectedUserRecord.Grant(selectedUserRecord.AccountId,Product,Reason,Ammount);
                            }
                        }
                    });
                });
        }

        /// <summary>
        /// Clearing happens before the busy action, so results from a previous search disappear at
        /// once.
        /// </summary>
        private void SearchCommand_OnExecution(object sender, UiCommandEventArgs<object> e)
        {
            UserRecords.Clear();

            DoBusyAction(
                () =>
                {
                    EnsureSession(x =>
                    {
                    
                            // Server and SearchTerm are read once into locals so the whole search
                            // uses the same values even if the bound fields change meanwhile.
                            var server = Server;
                            var searchTerm = SearchTerm;
                            // SearchTerm is used as a world id; only characters whose Online field
                            // is the string "1" are kept.
                            var characters =
                                NcapService.GetCharactersByWorldId(Session.CurrentSession, searchTerm, server)
                                    .Where(character => character.Online.Equals("1")).ToList();
                            foreach (var character in characters)
                            {
                                var characterViewModel = new CharacterRecordViewModel();
                                characterViewModel.Update(character);
                            
                                // A character whose account is not found is skipped, so the
                                // remaining lookups go on.
                                var data =
                                    NcapService.GetAccountData(Session.CurrentSession, character.Name,SearchAccountBy.CharacterName, server).FirstOrDefault();
                                if (data == null)
                                    continue;
                                // The character row is attached to the account row, so each result
                                // pairs one online character with its account.
                                var userRecord = new UserRecordViewModel();
                                userRecord.Update(data);

                                userRecord.Character = characterViewModel;

                                // Rows are added one at a time on the UI thread as each lookup
                                // finishes, not in one batch at the end.
                                ExecuteInUiThread(
                                    () =>
                                    {
                                        UserRecords.Add(userRecord);
                                    }, DispatcherPriority.Background);
                          
                        }
                    }
                        );
                }, busyText: "Looking up Players...");
        }
        
    }
}

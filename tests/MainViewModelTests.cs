/*
 * Drives MainViewModel only through its properties and commands, against the in-memory backend
 * that SignedInBackend clears and refills before each test, and reads the outcome from the
 * backend's recorded transactions. The helpers build on one another: SearchWorldOne fills
 * UserRecords for world "1" on the default server, and ReadyToGrant adds the only product, a
 * reason and an amount of 5, so each grant test only has to choose rows. Because the view model is
 * built after the base constructor's login, it has already loaded servers and products when a test
 * starts.
 */
using System.Linq;
using NeocronSuite.Core.Services;
using NeocronSuite.Core.SessionManagement;
using NeocronSuite.Plugins.NeocronActivityPoints.ViewModel;
using Xunit;

namespace NeocronActivityPoints.Tests
{
    public class MainViewModelTests : SignedInBackend
    {
        private readonly MainViewModel _viewModel;

        public MainViewModelTests()
        {
            // After the base constructor has signed in and filled the backend.
            _viewModel = new MainViewModel(null);
        }

        private MainViewModel SearchWorldOne()
        {
            // The default server is "Retail", so this searches world "1" there: Foxtrot, Alpha and
            // Bravo are online and Charlie is offline.
            _viewModel.SearchTerm = "1";
            _viewModel.SearchCommand.Execute(null);
            return _viewModel;
        }

        private MainViewModel ReadyToGrant()
        {
            SearchWorldOne();
            // Single throws unless exactly one product was loaded; the backend holds only "NCAP",
            // whose flags are 4.
            _viewModel.Product = _viewModel.Products.Single();
            _viewModel.Reason = "event";
            _viewModel.Ammount = 5;
            return _viewModel;
        }

        private static string[] GrantedAccounts()
        {
            // Transactions are kept in the order they are accepted, so these arrays also check the
            // order of the grants.
            return NeocronBackend.ProductManagement.Transactions.Select(x => x.AccountIdentifier).ToArray();
        }

        [Fact]
        public void LoadsRetailAndTestServersOfAnyCaseAndTheProducts()
        {
            // The backend's categories are "Retail", "development" and "TEST", so "Testserver" is
            // kept only if category matching ignores case, and "Dev" must be left out; the first
            // kept server becomes the selected one.
            Assert.Equal(new[] { "Retail", "Testserver" }, _viewModel.Servers);
            Assert.Equal("Retail", _viewModel.Server);
            Assert.Equal("NCAP", _viewModel.Products.Single().Name);
        }

        [Fact]
        public void OnlyASucceededGameMasterSessionUnlocks()
        {
            // Each Login raises LoginChanged. Unlocking needs both RequestSucceeded and
            // IsGameMaster, so each of the first two sessions lacks one of them and stays locked.
            SessionManager.Instance.Login(new SessionDetails { Token = "p", RequestSucceeded = true });
            Assert.False(_viewModel.IsUnlocked);
            SessionManager.Instance.Login(new SessionDetails { Token = "gm", IsGameMaster = true });
            Assert.False(_viewModel.IsUnlocked);
            SessionManager.Instance.Login(new SessionDetails { Token = "gm", RequestSucceeded = true, IsGameMaster = true });
            Assert.True(_viewModel.IsUnlocked);

            // VerifySession applies the same rule to the current session, overriding a value that
            // was set by hand in either direction.
            _viewModel.IsUnlocked = false;
            SessionManager.Instance.VerifySession();
            Assert.True(_viewModel.IsUnlocked);
            SessionManager.Instance.Login(new SessionDetails { Token = "p", RequestSucceeded = true });
            _viewModel.IsUnlocked = true;
            SessionManager.Instance.VerifySession();
            Assert.False(_viewModel.IsUnlocked);
        }

        [Fact]
        public void SearchAddsTheOnlineCharactersOfTheWorldOnTheServerWithTheirAccounts()
        {
            var rows = SearchWorldOne().UserRecords;

            // Of the four characters on world "1" of Retail, Charlie is dropped for being offline
            // and Foxtrot because its account 15 is not in the store; Delta (world "2") and Echo
            // (Testserver) never match the search.
            Assert.Equal(new[] { "Alpha", "Bravo" }, rows.Select(x => x.Character.Name));
            Assert.Equal(new[] { "alpha", "bravo" }, rows.Select(x => x.AccountName));
            // Game points come from the account store (250 for account 10, 40 for account 11), not
            // from the characters.
            Assert.Equal(new[] { 250, 40 }, rows.Select(x => x.Gamepoints));
        }

        [Fact]
        public void GrantSendsOneTransactionPerTickedAccount()
        {
            var viewModel = ReadyToGrant();
            foreach (var row in viewModel.UserRecords)
                row.IsSelected = true;

            viewModel.GrantCommand.Execute(null);

            // One transaction per ticked row, in row order, identified by the account id as a
            // string.
            Assert.Equal(new[] { "10", "11" }, GrantedAccounts());
            Assert.All(NeocronBackend.ProductManagement.Transactions, x =>
            {
                // Product id and flags 4 are expected to come from the chosen product; amount and
                // reason come from the view model.
                Assert.Equal(ProductId, x.ProductIdentifier);
                Assert.Equal(5, x.Amount);
                Assert.Equal(4, x.Flags);
                Assert.Equal("event", x.Reason);
            });
        }

        [Fact]
        public void TickedRowsWinOverTheHighlightedRow()
        {
            var viewModel = ReadyToGrant();
            // Row 0 (account 10) is highlighted but row 1 (account 11) is ticked, so only account
            // 11 is expected in the first grant.
            viewModel.SelectedUserRecord = viewModel.UserRecords[0];
            viewModel.UserRecords[1].IsSelected = true;
            viewModel.GrantCommand.Execute(null);
            Assert.Equal(new[] { "11" }, GrantedAccounts());

            // With nothing ticked, the highlighted row is granted; the second grant is added after
            // the first, giving "11" then "10".
            viewModel.UserRecords[1].IsSelected = false;
            viewModel.GrantCommand.Execute(null);
            Assert.Equal(new[] { "11", "10" }, GrantedAccounts());
        }

        [Theory]
        [InlineData("row")]
        [InlineData("product")]
        [InlineData("reason")]
        [InlineData("amount")]
        public void GrantSendsNothingWithoutRowProductReasonOrPositiveAmount(string missing)
        {
            var viewModel = ReadyToGrant();
            // Except in the "row" case, a row is highlighted and none is ticked, so the single
            // missing value must be what blocks the grant; an empty reason counts as missing and 0
            // is not a positive amount.
            viewModel.SelectedUserRecord = missing == "row" ? null : viewModel.UserRecords[0];
            if (missing == "product")
                viewModel.Product = null;
            if (missing == "reason")
                viewModel.Reason = "";
            if (missing == "amount")
                viewModel.Ammount = 0;

            viewModel.GrantCommand.Execute(null);

            Assert.Empty(NeocronBackend.ProductManagement.Transactions);
        }
    }
}

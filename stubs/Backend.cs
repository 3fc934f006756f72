// Stand-in for the host core library's backend access and the game backend behind it (a game's
// server: plain). An in-memory store that callers fill and every call answers from; a call with a
// token that is not the current session's is refused (RequestSucceeded = false).
using System;
using System.Collections.Generic;
using System.Linq;
using Neocron.Pegasus.Data.Dto;
using Neocron.Pegasus.Data.Dto.Links;
using NeocronSuite.Core.AccountManagement;
using NeocronSuite.Core.CharacterManagement;
using NeocronSuite.Core.EnvironmentManagement;
using NeocronSuite.Core.ProductManagement;
using NeocronSuite.Core.Services;
using NeocronSuite.Core.SessionManagement;

namespace NeocronSuite.Core
{
    /// <summary>
    /// Base of a plug-in's services: hands them the backend's management calls.
    /// </summary>
    public abstract class NeocronSuiteService
    {
        protected AccountManagementService AccountManagement
        {
            get { return NeocronBackend.AccountManagement; }
        }

        protected CharacterManagementService CharacterManagement
        {
            get { return NeocronBackend.CharacterManagement; }
        }

        protected ProductManagementService ProductManagement
        {
            get { return NeocronBackend.ProductManagement; }
        }
    }
}

namespace NeocronSuite.Core.Services
{
    public static class NeocronBackend
    {
        public static EnvironmentManagementService EnvironmentManagement { get; } = new EnvironmentManagementService();
        public static AccountManagementService AccountManagement { get; } = new AccountManagementService();
        public static CharacterManagementService CharacterManagement { get; } = new CharacterManagementService();
        public static ProductManagementService ProductManagement { get; } = new ProductManagementService();

        /// <summary>
        /// The result that answer builds, marked succeeded, while token is the current session's;
        /// otherwise an empty refused result.
        /// </summary>
        internal static TResult Answer<TResult>(string token, Func<TResult> answer)
            where TResult : CommunicationResult, new()
        {
            var session = SessionManager.Instance.CurrentSession;
            if (session == null || session.Token != token)
                return new TResult();
            var result = answer();
            result.RequestSucceeded = true;
            return result;
        }
    }
}

namespace NeocronSuite.Core.EnvironmentManagement
{
    public class ServerConfiguration
    {
        public string Name { get; set; }
        public string Category { get; set; }
    }

    public class InfrastructureResult : CommunicationResult
    {
        public List<ServerConfiguration> ServerConfigurations { get; set; }
    }

    public class EnvironmentManagementService
    {
        public List<ServerConfiguration> ServerConfigurations { get; } = new List<ServerConfiguration>();

        public InfrastructureResult GetInfrastructure(string token)
        {
            return NeocronBackend.Answer(token,
                () => new InfrastructureResult { ServerConfigurations = ServerConfigurations.ToList() });
        }
    }
}

namespace NeocronSuite.Core.CharacterManagement
{
    public enum SearchCharacterBy
    {
        World
    }

    /// <summary>
    /// A character as a game server holds it: on which world it is and which account owns it.
    /// </summary>
    public class GameServerCharacter
    {
        public string Server { get; set; }
        public string World { get; set; }
        public int AccountId { get; set; }
        public Character Character { get; set; }
    }

    public class CharactersResult : CommunicationResult
    {
        public List<Character> Characters { get; set; }
    }

    public class CharacterManagementService
    {
        public List<GameServerCharacter> Characters { get; } = new List<GameServerCharacter>();

        public CharactersResult GetCharactersBy(string token, SearchCharacterBy searchMode, string searchTerm, string server)
        {
            return NeocronBackend.Answer(token, () => new CharactersResult
            {
                Characters = Characters
                    .Where(x => x.Server == server && searchMode == SearchCharacterBy.World && x.World == searchTerm)
                    .Select(x => x.Character).ToList()
            });
        }
    }
}

namespace NeocronSuite.Core.AccountManagement
{
    public enum SearchAccountBy
    {
        AccountId,
        CharacterId,
        CharacterName
    }

    public class AccountsResult : CommunicationResult
    {
        public List<AccountData> Accounts { get; set; }
    }

    public class AccountManagementService
    {
        /// <summary>
        /// The account store.
        /// </summary>
        public List<AccountData> Accounts { get; } = new List<AccountData>();

        /// <summary>
        /// The game server's accounts of the characters found by name or id on server; each
        /// holds only the account's id.
        /// </summary>
        public AccountsResult GetGameServerAccountsBy(string token, SearchAccountBy searchMode, string searchTerm, string server)
        {
            return NeocronBackend.Answer(token, () => new AccountsResult
            {
                Accounts = NeocronBackend.CharacterManagement.Characters
                    .Where(x => x.Server == server &&
                                (searchMode == SearchAccountBy.CharacterName && x.Character.Name == searchTerm ||
                                 searchMode == SearchAccountBy.CharacterId && x.Character.Id.ToString() == searchTerm))
                    .Select(x => new AccountData { Account = new User { Id = x.AccountId } }).ToList()
            });
        }

        public AccountsResult GetAccountsBy(string token, SearchAccountBy searchMode, string searchTerm)
        {
            return NeocronBackend.Answer(token, () => new AccountsResult
            {
                Accounts = Accounts
                    .Where(x => searchMode == SearchAccountBy.AccountId && x.Account.Id.ToString() == searchTerm)
                    .ToList()
            });
        }
    }
}

namespace NeocronSuite.Core.ProductManagement
{
    public class CommunicationResult
    {
        public bool RequestSucceeded { get; set; }
    }

    public class BasicResult : CommunicationResult
    {
    }

    public class AccountBalanceResult : CommunicationResult
    {
        public int Balance { get; set; }
    }

    public class ProductsResult : CommunicationResult
    {
        public List<Products> Products { get; set; }
    }

    public class AddTransactionRequest
    {
        public int Amount { get; set; }
        public int Flags { get; set; }
        public Guid ProductIdentifier { get; set; }
        public string AccountIdentifier { get; set; }
        public string Reason { get; set; }
    }

    public class ProductManagementService
    {
        public List<Products> Products { get; } = new List<Products>();

        /// <summary>
        /// Every transaction accepted, in order.
        /// </summary>
        public List<AddTransactionRequest> Transactions { get; } = new List<AddTransactionRequest>();

        public ProductsResult GetProducts(string token)
        {
            return NeocronBackend.Answer(token, () => new ProductsResult { Products = Products.ToList() });
        }

        public BasicResult AddTransaction(string token, AddTransactionRequest request)
        {
            return NeocronBackend.Answer(token, () =>
            {
                Transactions.Add(request);
                return new BasicResult();
            });
        }

        /// <summary>
        /// The sum of the amounts recorded for the account.
        /// </summary>
        public AccountBalanceResult GetAccountBalance(Guid accountId)
        {
            return new AccountBalanceResult
            {
                RequestSucceeded = true,
                Balance = Transactions.Where(x => x.AccountIdentifier == accountId.ToString()).Sum(x => x.Amount)
            };
        }
    }
}

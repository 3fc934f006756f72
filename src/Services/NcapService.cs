/*
 * Thin wrapper over the core management services used by the view models. Each method sends one
 * backend request, or two stages for character-based account searches. When RequestSucceeded is
 * false it returns an empty list or a default-constructed result, so callers never receive a
 * failed result object.
 */
using System;
using System.Collections.Generic;
using Neocron.Pegasus.Data.Dto;
using Neocron.Pegasus.Data.Dto.Links;
using NeocronSuite.Core;
using NeocronSuite.Core.AccountManagement;
using NeocronSuite.Core.CharacterManagement;
using NeocronSuite.Core.ProductManagement;
using NeocronSuite.Core.SessionManagement;

namespace NeocronSuite.Plugins.NeocronActivityPoints.Services
{
    internal class NcapService : NeocronSuiteService
    {
        public List<Character> GetCharactersByWorldId(SessionDetails currentSession, string worldId, string server)
        {
            // The second argument is passed as a world id, so the search term selects the world
            // whose characters are listed.
            var result = CharacterManagement.GetCharactersBy(currentSession.Token, SearchCharacterBy.World, worldId, server);
            if (result.RequestSucceeded)
            {
                return result.Characters;
            }
            return new List<Character>();
        }

        public List<Products> GetProducts(SessionDetails currentSession)
        {
            var result = ProductManagement.GetProducts(currentSession.Token);
            if (result.RequestSucceeded)
            {
                return result.Products;
            }
            return new List<Products>();
        }

        public BasicResult GrantNcapPoints(SessionDetails currentSession,
            AddTransactionRequest request)
        {
            var result = ProductManagement.AddTransaction(currentSession.Token, request);
            if (result.RequestSucceeded)
            {
                return result;
            }
            // The details of a failed transaction are replaced by a new BasicResult, so the caller
            // only sees its default state.
            return new BasicResult();
        }

        public AccountBalanceResult GetNcapPoints(SessionDetails currentSession, Guid accountId)
        {
            var result = ProductManagement.GetAccountBalance(accountId);
            if (result.RequestSucceeded)
            {
                return result;
            }
            return new AccountBalanceResult();
        }

        public List<AccountData> GetAccountData(SessionDetails currentSession, string searchTerm, string searchMode, string server = "master")
        {
            // The mode name must match a SearchAccountBy member exactly, e.g. "CharacterName";
            // Enum.Parse is case-sensitive here and throws ArgumentException for unknown names.
            return GetAccountData(currentSession,searchTerm,(SearchAccountBy) Enum.Parse(typeof(SearchAccountBy),searchMode), server);
        }

        public List<AccountData> GetAccountData(SessionDetails currentSession, string searchTerm, SearchAccountBy searchMode, string server = "master")
        {
            // Character-based searches go through the game server first: it returns game-server
            // accounts for the character, and each one's Account.Id is then looked up as an
            // AccountId to get the full AccountData.
            if (searchMode == SearchAccountBy.CharacterId || searchMode == SearchAccountBy.CharacterName)
            {
                var preresult = AccountManagement.GetGameServerAccountsBy(currentSession.Token, searchMode, searchTerm,server);
                if (preresult.RequestSucceeded)
                {
                    var accounts = new List<AccountData>();
                    foreach (var item in preresult.Accounts)
                    {
                        var acc =
                            AccountManagement.GetAccountsBy(currentSession.Token, SearchAccountBy.AccountId,
                                item.Account.Id.ToString());
                        // A failed per-account lookup is skipped, so one miss doesn't drop the
                        // accounts already found.
                        if (acc.RequestSucceeded)
                        {
                            accounts.AddRange(acc.Accounts);
                        }
                    }
                    return accounts;
                }
            }
            else
            {
                // Other modes query account data directly and don't pass the server.
                var result = AccountManagement.GetAccountsBy(currentSession.Token, searchMode, searchTerm);
                if (result.RequestSucceeded)
                {
                    return result.Accounts;
                }
            }
            return new List<AccountData>();
        }
    }
}

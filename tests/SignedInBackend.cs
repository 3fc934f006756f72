using System;
using Neocron.Pegasus.Data.Dto;
using Neocron.Pegasus.Data.Dto.Links;
using NeocronSuite.Core.CharacterManagement;
using NeocronSuite.Core.EnvironmentManagement;
using NeocronSuite.Core.Services;
using NeocronSuite.Core.SessionManagement;
using Xunit;

// The session and the backend stand-in are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NeocronActivityPoints.Tests
{
    /// <summary>
    /// Each test starts with a game master logged in and a backend holding two servers of a kept
    /// category, one product, and characters on several worlds, one of them without an account.
    /// </summary>
    public abstract class SignedInBackend
    {
        protected static readonly Guid ProductId = Guid.NewGuid();

        protected SignedInBackend()
        {
            NeocronBackend.EnvironmentManagement.ServerConfigurations.Clear();
            NeocronBackend.CharacterManagement.Characters.Clear();
            NeocronBackend.AccountManagement.Accounts.Clear();
            NeocronBackend.ProductManagement.Products.Clear();
            NeocronBackend.ProductManagement.Transactions.Clear();
            SessionManager.Instance.Login(new SessionDetails { Token = "gm", RequestSucceeded = true, IsGameMaster = true });

            AddServer("Retail", "Retail");
            AddServer("Dev", "development");
            AddServer("Testserver", "TEST");
            NeocronBackend.ProductManagement.Products.Add(
                new Products { Identifier = ProductId.ToString(), Name = "NCAP", Flags = 4 });
            // Online on the searched world, but its account is not in the store.
            AddCharacter("Retail", "1", 6, "Foxtrot", "1", 15);
            AddCharacter("Retail", "1", 1, "Alpha", "1", 10);
            AddCharacter("Retail", "1", 2, "Bravo", "1", 11);
            AddCharacter("Retail", "1", 3, "Charlie", "0", 12);
            AddCharacter("Retail", "2", 4, "Delta", "1", 13);
            AddCharacter("Testserver", "1", 5, "Echo", "1", 14);
            AddAccount(10, "alpha", 250);
            AddAccount(11, "bravo", 40);
        }

        private static void AddServer(string name, string category)
        {
            NeocronBackend.EnvironmentManagement.ServerConfigurations.Add(
                new ServerConfiguration { Name = name, Category = category });
        }

        private static void AddCharacter(string server, string world, int id, string name, string online, int accountId)
        {
            NeocronBackend.CharacterManagement.Characters.Add(new GameServerCharacter
            {
                Server = server,
                World = world,
                AccountId = accountId,
                Character = new Character { Id = id, Name = name, Online = online }
            });
        }

        private static void AddAccount(int id, string name, int gamepoints)
        {
            NeocronBackend.AccountManagement.Accounts.Add(new AccountData
            {
                Account = new User { Id = id, Name = name },
                Details = new Account { Id = id * 10, Gamepoints = gamepoints }
            });
        }
    }
}

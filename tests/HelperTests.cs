/*
 * Checks the plug-in's two helpers that turn backend records into row view models and back, with
 * no session or backend involved. Record builds one fully filled account record whose parts carry
 * different numbers, so a field read from the wrong part fails an assertion; only the ban date
 * varies between tests. Together the first two tests pin the ban rule: a ban date one day ahead
 * gives IsBanned true, one day back gives false.
 */
using System;
using Neocron.Pegasus.Data.Dto;
using Neocron.Pegasus.Data.Dto.Links;
using NeocronSuite.Plugins.NeocronActivityPoints.Helper;
using NeocronSuite.Plugins.NeocronActivityPoints.ViewModel;
using Xunit;

namespace NeocronActivityPoints.Tests
{
    public class HelperTests
    {
        /// <summary>
        /// The ids differ on purpose (account 10, details 100, additional data 7, 250 game points),
        /// so that AccountId, DetailId and CustomerId can each be traced to exactly one source.
        /// </summary>
        private static AccountData Record(DateTime bannedDate)
        {
            return new AccountData
            {
                Account = new User { Id = 10, Name = "alpha", GmFlags = new byte[] { 1 } },
                Details = new Account { Id = 100, BannedDate = bannedDate, Gamepoints = 250 },
                AdditionalData = new AdditionalUserData { Id = 7, AssignedUser = "alpha" }
            };
        }

        [Fact]
        public void ConvertToUserRecordMapsTheAccountRecord()
        {
            // A date still ahead of now must count as banned; the next test covers a date already
            // past.
            var bannedDate = DateTime.Now.AddDays(1);

            var row = AccountHelper.ConvertToUserRecord(Record(bannedDate));

            Assert.Equal("alpha", row.AccountName);
            Assert.Equal(10, row.AccountId);
            Assert.Equal(100, row.DetailId);
            Assert.Equal(7, row.CustomerId);
            Assert.Equal(250, row.Gamepoints);
            Assert.Equal(bannedDate, row.BannedDate);
            Assert.True(row.IsBanned);
            Assert.Equal(new byte[] { 1 }, row.GmFlags);
        }

        [Fact]
        public void BanEndsWithItsDateAndMissingAdditionalDataIsCreated()
        {
            var record = Record(DateTime.Now.AddDays(-1));
            // With AdditionalData gone, the conversion must still succeed: CustomerId falls back
            // to 0, and the record passed in gets a new AdditionalData set on it.
            record.AdditionalData = null;

            var row = AccountHelper.ConvertToUserRecord(record);

            Assert.False(row.IsBanned);
            Assert.Equal(0, row.CustomerId);
            // The conversion writes into its argument, not only into the row it returns.
            Assert.NotNull(record.AdditionalData);
        }

        [Fact]
        public void ConvertToAccountDataMapsTheRowBackAndKeepsTheAccountName()
        {
            // A fixed date, so the round trip can be compared exactly; DateTime equality compares
            // ticks.
            var bannedDate = new DateTime(2030, 1, 2);
            var row = new UserRecordViewModel
            {
                AccountId = 10, AccountName = "alpha", Name = "Al", DetailId = 100, CustomerId = 7,
                Gamepoints = 250, BannedDate = bannedDate, GmFlags = new byte[] { 1 }
            };

            var record = AccountHelper.ConvertToAccountData(row);

            Assert.Equal(10, record.Account.Id);
            // AccountName fills both Account.Name and AdditionalData.AssignedUser, as the last
            // assertion shows; the row's Name "Al" is not expected on any field here.
            Assert.Equal("alpha", record.Account.Name);
            Assert.Equal(new byte[] { 1 }, record.Account.GmFlags);
            Assert.Equal(100, record.Details.Id);
            Assert.Equal(250, record.Details.Gamepoints);
            Assert.Equal(bannedDate, record.Details.BannedDate);
            Assert.Equal(7, record.AdditionalData.Id);
            Assert.Equal("alpha", record.AdditionalData.AssignedUser);
        }

        [Fact]
        public void ConvertToCharacterRecordMapsTheCharacterAndItsOnlineState()
        {
            var lastConnect = new DateTime(2026, 5, 1);

            var online = CharacterHelper.ConvertToCharacterRecord(
                new Character { Id = 1, Name = "Alpha", Online = "1", LastConnectTime = lastConnect });
            // Online is a string: "1" must give IsOnline true and "0" false; no other values are
            // tested.
            var offline = CharacterHelper.ConvertToCharacterRecord(new Character { Online = "0" });

            Assert.Equal(1, online.Id);
            Assert.Equal("Alpha", online.Name);
            Assert.Equal(lastConnect, online.LastConnectTime);
            Assert.True(online.IsOnline);
            Assert.False(offline.IsOnline);
        }
    }
}

/*
 * Maps account data between three Pegasus DTOs and the flat user record view model, in both
 * directions. Each direction bulk-copies properties first and then sets ids, the account name and
 * GM flags explicitly, so those fields keep the values set last whatever the copies wrote.
 */
using System;

using Neocron.Pegasus.Data.Dto.Links;
using NeocronSuite.Core.Helpers;
using NeocronSuite.Plugins.NeocronActivityPoints.ViewModel;

namespace NeocronSuite.Plugins.NeocronActivityPoints.Helper {
  public static class AccountHelper {
    /// <summary>
    /// Fills the given view model in place when one is passed, otherwise a new one, and returns it.
    /// </summary>
    public static UserRecordViewModel ConvertToUserRecord(AccountData accountData, UserRecordViewModel userRecordViewModel = null) {
      var userRecord = userRecordViewModel ?? new UserRecordViewModel();

      // Replaces a missing additional-data object on the caller's input itself, so the copy and
      // the customer id read below have an object to use.
      if (accountData.AdditionalData is null) { accountData.AdditionalData = new Neocron.Pegasus.Data.Dto.AdditionalUserData(); }

      accountData.AdditionalData.CopyProperties(userRecord);
      accountData.Account.CopyProperties(userRecord);
      accountData.Details.CopyProperties(userRecord);
      userRecord.AccountName = accountData.Account.Name;
      userRecord.AccountId = accountData.Account.Id;
      // Counts as banned only while the ban date lies after the current local time; a date now or
      // earlier reads as not banned.
      userRecord.IsBanned = (accountData.Details.BannedDate > DateTime.Now);
      userRecord.CustomerId = accountData.AdditionalData.Id;
      userRecord.DetailId = accountData.Details.Id;
      userRecord.GmFlags = accountData.Account.GmFlags;
      return userRecord;
    }

    /// <summary>
    /// Always builds fresh DTOs; the account name also goes into AssignedUser.
    /// </summary>
    public static AccountData ConvertToAccountData(UserRecordViewModel selectedUserRecord) {
      AccountData accountData = new AccountData() {
        Details = new Neocron.Pegasus.Data.Dto.Account() { Id = selectedUserRecord.DetailId },
        AdditionalData = new Neocron.Pegasus.Data.Dto.AdditionalUserData() {
          Id = selectedUserRecord.CustomerId,
          AssignedUser = selectedUserRecord.AccountName
        },
        Account = new Neocron.Pegasus.Data.Dto.User() { Id = selectedUserRecord.AccountId },
      };
      selectedUserRecord.CopyProperties(accountData.Details);
      selectedUserRecord.CopyProperties(accountData.AdditionalData);
      selectedUserRecord.CopyProperties(accountData.Account);
      accountData.Account.Name = selectedUserRecord.AccountName;
      accountData.Account.GmFlags = selectedUserRecord.GmFlags;
      return accountData;
    }
  }
}

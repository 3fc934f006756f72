/*
 * Copies id, online state, last connect time and name from a Pegasus character into a character
 * record view model, new or given.
 */
using System;
using NeocronSuite.Plugins.NeocronActivityPoints.ViewModel;

namespace NeocronSuite.Plugins.NeocronActivityPoints.Helper {
  public static class CharacterHelper {
    public static CharacterRecordViewModel ConvertToCharacterRecord(Neocron.Pegasus.Data.Dto.Character character, CharacterRecordViewModel characterRecordViewModel = null) {
      var result = characterRecordViewModel ?? new CharacterRecordViewModel();

      result.Id = character.Id;
      // Any nonzero online value counts as online, so 2 gives true and 0 gives false.
      result.IsOnline = MapOnlineToBooleran(Convert.ToInt32(character.Online));
      result.LastConnectTime = character.LastConnectTime;
      result.Name = character.Name;

      return result;
    }

    private static bool MapOnlineToBooleran(int online) {
      return online != 0;
    }
  }
}

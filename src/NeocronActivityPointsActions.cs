/*
 * Lists the actions this plugin offers; Grant is the only one.
 */
using NeocronSuite.Contracts;

namespace NeocronSuite.Plugins.NeocronActivityPoints {
  public enum NeocronActivityPointsActions {
    Grant
  }
}

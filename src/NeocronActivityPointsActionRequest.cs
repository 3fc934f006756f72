/*
 * Message passed between suite plugins that asks for an activity-points action on a set of
 * accounts, along with the standard plugin message fields.
 */
using System;
using System.Collections.Generic;
using NeocronSuite.Contracts;
using NeocronSuite.Contracts.Exceptions;
using NeocronSuite.Contracts.Messages;
using NeocronSuite.Contracts.PluginEnums;

namespace NeocronSuite.Plugins.NeocronActivityPoints
{
    internal class NeocronActivityPointsActionRequest : INeocronSuitePluginMessage
    {
        public NeocronActivityPointsActions NeocronActivityPointsAction { get; set; }

        /// <summary>
        /// Account ids the action applies to; nothing initializes it, so it is null until a sender
        /// assigns a list.
        /// </summary>
        public List<int> AccountIds { get; set; }

        #region base.INeocronSuitePluginMessage

        public INeocronSuitePlugin Source { get; set; }

        public Guid Identifier { get; set; }

        public PluginMessageTypeState State { get; set; }

        public PluginMessageType Type { get; set; }

        public PluginException Exception { get; set; }

        public object Context { get; set; }

        #endregion
    }
}

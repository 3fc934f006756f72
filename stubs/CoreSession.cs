// Stand-in for the host core library's sign-in (a sign-in service: plain). It keeps the current
// session and tells every live ManagedViewModel of a login change or a session check.
using System;
using NeocronSuite.Core.EventArgs;

namespace NeocronSuite.Core.SessionManagement
{
    public class SessionDetails
    {
        public string Token { get; set; }
        public bool RequestSucceeded { get; set; }
        public bool IsGameMaster { get; set; }
    }

    public class SessionManager
    {
        public static SessionManager Instance { get; } = new SessionManager();

        public SessionDetails CurrentSession { get; private set; }

        public event EventHandler<LoginHasChangedEventArgs> LoginChanged;
        public event EventHandler<SessionVerifiationEventArgs> SessionVerified;

        /// <summary>
        /// Makes session the current one; the host's login dialog ends here.
        /// </summary>
        public void Login(SessionDetails session)
        {
            CurrentSession = session;
            LoginChanged?.Invoke(this, new LoginHasChangedEventArgs { Session = session });
        }

        public void VerifySession()
        {
            SessionVerified?.Invoke(this, new SessionVerifiationEventArgs { Session = CurrentSession });
        }
    }
}

namespace NeocronSuite.Core.EventArgs
{
    using NeocronSuite.Core.SessionManagement;

    public class AppClosingEventArgs : System.EventArgs
    {
    }

    public class LoginHasChangedEventArgs : System.EventArgs
    {
        public SessionDetails Session { get; set; }
    }

    public class SessionVerifiationEventArgs : System.EventArgs
    {
        public SessionDetails Session { get; set; }
    }
}

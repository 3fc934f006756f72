// Stand-in for the host core library's view model base and helpers (part of the host program:
// plain). Busy and UI-thread actions simply run where they are called.
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Threading;
using NeocronSuite.Core.EventArgs;
using NeocronSuite.Core.SessionManagement;

namespace NeocronSuite.Core.ViewModels
{
    public abstract class ManagedViewModel<T> : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected SessionManager Session
        {
            get { return SessionManager.Instance; }
        }

        protected ManagedViewModel()
        {
            Session.LoginChanged += (sender, e) => LoginHasChanged(e);
            Session.SessionVerified += (sender, e) => HasVerifiedSession(e);
        }

        protected void Notify(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void Notify<TProperty>(Expression<Func<TProperty>> property)
        {
            Notify(((MemberExpression)property.Body).Member.Name);
        }

        protected void DoBusyAction(Action action, string busyText = null)
        {
            action();
        }

        protected void ExecuteInUiThread(Action action, DispatcherPriority priority)
        {
            action();
        }

        /// <summary>
        /// Runs action only while the current session has succeeded.
        /// </summary>
        protected void EnsureSession(Action<SessionManager> action)
        {
            if (Session.CurrentSession != null && Session.CurrentSession.RequestSucceeded)
                action(Session);
        }

        protected abstract void ApplicationIsClosing(AppClosingEventArgs appClosingEventArgs);

        protected abstract void HasVerifiedSession(SessionVerifiationEventArgs sessionVerifiationEvent);

        protected abstract void LoginHasChanged(LoginHasChangedEventArgs loginHasChangedEventArgs);
    }
}

namespace NeocronSuite.Core.Helpers
{
    public static class PropertyHelper
    {
        /// <summary>
        /// Copies every readable public property of source to the writable public property of the
        /// same name on target, where the source value's type fits it.
        /// </summary>
        public static void CopyProperties(this object source, object target)
        {
            foreach (var sourceProperty in source.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                var targetProperty = target.GetType().GetProperty(sourceProperty.Name);
                if (targetProperty?.GetSetMethod() != null && targetProperty.PropertyType.IsAssignableFrom(sourceProperty.PropertyType))
                    targetProperty.SetValue(target, sourceProperty.GetValue(source));
            }
        }
    }
}

// Stand-in for the phone's shell (Microsoft.Phone.dll) and Silverlight's navigation types: the
// frame that shows pages, the page, and the service that raises the application's lifetime events.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(object content, Uri uri)
        {
            Content = content;
            Uri = uri;
        }

        public object Content { get; private set; }

        public Uri Uri { get; private set; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Uri uri, Exception exception)
        {
            Uri = uri;
            Exception = exception;
        }

        public Uri Uri { get; private set; }

        public Exception Exception { get; private set; }

        public bool Handled { get; set; }
    }
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : UserControl
    {
    }

    public class PhoneApplicationFrame : ContentControl
    {
        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        // Creates the page that the XAML's x:Class names and shows it. A failure left unhandled by
        // NavigationFailed goes on to the caller.
        public bool Navigate(Uri source)
        {
            // Synchronous here: the page is made and Navigated is raised before this returns, with
            // no Navigating event and no back stack. The phone's frame navigates asynchronously.
            try
            {
                XElement root = XDocument.Load(Application.OpenResource(source)).Root;
                string page = root.Attribute(XName.Get("Class", XamlLoader.XamlNamespace)).Value;
                Content = Activator.CreateInstance(Application.Current.GetType().Assembly.GetType(page, true));
            }
            catch (Exception e)
            {
                NavigationFailedEventArgs args = new NavigationFailedEventArgs(source, e);
                if (NavigationFailed != null)
                {
                    NavigationFailed(this, args);
                }
                if (!args.Handled)
                {
                    throw;
                }
                return false;
            }
            if (Navigated != null)
            {
                Navigated(this, new NavigationEventArgs(Content, source));
            }
            return true;
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        /// <summary>
        /// Only stored here. On the phone, Disabled keeps the screen from locking.
        /// </summary>
        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ClosingEventArgs> Closing;
        /// <summary>
        /// Activated and Deactivated are never raised by this stub. The phone raises them when the
        /// app is left and when it is resumed.
        /// </summary>
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;

        // Raised by the phone (here the runner) when the app starts and when it ends.
        public void OnLaunching()
        {
            if (Launching != null)
            {
                Launching(this, new LaunchingEventArgs());
            }
        }

        public void OnClosing()
        {
            if (Closing != null)
            {
                Closing(this, new ClosingEventArgs());
            }
        }
    }
}

// Stand-in for Silverlight's Application object and the pieces around it (System.Windows.dll on
// the phone): the current application, its root visual, its resources and its XAML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Interop;
using System.Windows.Resources;
using System.Windows.Threading;

namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        /// <summary>
        /// Only a list here. Silverlight starts each member that implements IApplicationService,
        /// but this stub calls nothing on what is added.
        /// </summary>
        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public Application()
        {
            Current = this;
        }

        internal void OnUnhandledException(ApplicationUnhandledExceptionEventArgs e)
        {
            if (UnhandledException != null)
            {
                UnhandledException(this, e);
            }
        }

        // "Assembly;component/Path" names an embedded resource of that assembly; a bare path one of the app's.
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            Stream stream = OpenResource(uriResource);
            return stream == null ? null : new StreamResourceInfo(stream);
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, OpenResource(resourceLocator));
        }

        /// <summary>
        /// A path without ;component/ is looked up here as an embedded resource of the app's
        /// assembly. Silverlight reads it as a file of the application package.
        /// </summary>
        internal static Stream OpenResource(Uri uri)
        {
            const string Component = ";component/";
            string path = uri.OriginalString.TrimStart('/');
            Assembly assembly = Current.GetType().Assembly;
            int split = path.IndexOf(Component, StringComparison.Ordinal);
            if (split >= 0)
            {
                assembly = Assembly.Load(path.Substring(0, split));
                path = path.Substring(split + Component.Length);
            }
            return assembly.GetManifestResourceStream(path);
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exception)
        {
            ExceptionObject = exception;
        }

        public Exception ExceptionObject { get; private set; }

        public bool Handled { get; set; }
    }

    public sealed class Deployment : DependencyObject
    {
        public static Deployment Current { get; } = new Deployment();
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        /// <summary>
        /// Only stored here, since nothing is drawn. Silverlight shows frame-rate counters when
        /// this is true.
        /// </summary>
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream)
        {
            Stream = stream;
        }

        public Stream Stream { get; private set; }
    }
}

namespace System.Windows.Threading
{
    // One UI thread runs the queued actions in order; what one of them throws goes to
    // Application.UnhandledException and, left unhandled there, ends the program as on the phone.
    public class Dispatcher
    {
        private readonly System.Collections.Concurrent.BlockingCollection<Action> queue = new System.Collections.Concurrent.BlockingCollection<Action>();

        private readonly System.Threading.Thread thread;

        internal Dispatcher()
        {
            thread = new System.Threading.Thread(Run) { IsBackground = true, Name = "UI" };
            thread.Start();
        }

        public bool CheckAccess()
        {
            return System.Threading.Thread.CurrentThread == thread;
        }

        /// <summary>
        /// Returns nothing here, while Silverlight's BeginInvoke returns a DispatcherOperation.
        /// </summary>
        public void BeginInvoke(Action a)
        {
            queue.Add(a);
        }

        private void Run()
        {
            foreach (Action action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e) when (Application.Current != null)
                {
                    ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs(e);
                    Application.Current.OnUnhandledException(args);
                    if (!args.Handled)
                    {
                        throw;
                    }
                }
            }
        }
    }
}

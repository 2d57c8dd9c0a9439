// Stand-in for the phone's IsolatedStorageSettings: the application's settings, kept in a file
// (one line a key: key, type, value) so that they survive a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private static IsolatedStorageSettings applicationSettings;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly string file;

        private IsolatedStorageSettings(string file)
        {
            this.file = file;
            if (File.Exists(file))
            {
                foreach (string[] parts in File.ReadAllLines(file).Select(l => l.Split('\t')))
                {
                    Type type = Type.GetType(parts[1], true);
                    values[parts[0]] = type.IsEnum ? Enum.Parse(type, parts[2]) : Convert.ChangeType(parts[2], type, CultureInfo.InvariantCulture);
                }
            }
        }

        // The settings of the running application, in its own store under the user's local data.
        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                if (applicationSettings == null)
                {
                    string store = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "IsolatedStore", Application.Current.GetType().Assembly.GetName().Name);
                    applicationSettings = new IsolatedStorageSettings(Path.Combine(store, "ApplicationSettings"));
                }
                return applicationSettings;
            }
        }

        public object this[string key]
        {
            get { return values[key]; }
            set { values[key] = value; }
        }

        public bool Contains(string key)
        {
            return values.ContainsKey(key);
        }

        public void Clear()
        {
            values.Clear();
        }

        /// <summary>
        /// Only this call writes the file. The phone also saves the settings when the application
        /// closes normally.
        /// </summary>
        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // Values become text and come back through Convert.ChangeType or Enum.Parse, so only
            // such simple types survive. The phone serializes data contract types.
            File.WriteAllLines(file, values.Select(v => v.Key + "\t" + v.Value.GetType().AssemblyQualifiedName + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
        }
    }
}

// Stand-in for Mono.Android (no Android SDK here): the Android types that the app's head calls,
// with only the members it calls, doing plain work on this machine. The app's package lives in
// the output folder: Properties/AndroidManifest.xml, Resources/ and Assets/; its private files
// and preferences under Context.DataRoot.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.OS;

namespace Android.OS
{
    public class Bundle
    {
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The Android release the stand-in plays.</summary>
            public static string Release => "13";
        }
    }
}

namespace Android.Runtime
{
    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
        public bool Handled { get; set; }
    }

    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        /// <summary>
        /// Offers an exception thrown on the main thread to the handlers; true when one marked it
        /// handled, else the app must end.
        /// </summary>
        public static bool Raise(Exception exception)
        {
            var args = new RaiseThrowableEventArgs(exception);
            UnhandledExceptionRaiser?.Invoke(null, args);
            return args.Handled;
        }
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path)
        {
            AbsolutePath = Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }
    }
}

namespace Android.Content
{
    public class Context
    {
        public const string ConnectivityService = "connectivity";

        /// <summary>
        /// Folder that holds each app's private data (ANDROID_DATA, else data/ in the output).
        /// </summary>
        public static string DataRoot { get; set; } =
            Environment.GetEnvironmentVariable("ANDROID_DATA") ?? Path.Combine(AppContext.BaseDirectory, "data");

        /// <summary>Every intent started, in order.</summary>
        public static List<Intent> StartedIntents { get; } = new List<Intent>();

        private static Context _application;

        public virtual string PackageName => PackageManager.Manifest.Attribute("package")?.Value;
        public PackageManager PackageManager { get; } = new PackageManager();
        public Context ApplicationContext => _application ?? (_application = new Android.App.Application());
        public AssetManager Assets { get; } = new AssetManager();

        public Java.IO.File FilesDir
        {
            get
            {
                var path = Path.Combine(DataRoot, PackageName, "files");
                Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }

        public object GetSystemService(string name)
        {
            // Only the connectivity service is provided; any other name gives null here, while
            // Android returns its system services.
            return name == ConnectivityService ? new ConnectivityManager() : null;
        }

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            // The mode is ignored, and each call reads the file into a new object, whereas Android
            // hands every caller the same instance for a name; so here a write through one object
            // is not seen by objects obtained earlier.
            return new SharedPreferences(Path.Combine(DataRoot, PackageName, "shared_prefs", name));
        }

        public void StartActivity(Intent intent)
        {
            // The intent is only recorded and printed: no app opens, and nothing is thrown when no
            // app could handle it, where Android throws ActivityNotFoundException.
            StartedIntents.Add(intent);
            Console.WriteLine($"[intent] {intent.Action} {intent.Data}");
        }
    }

    public enum FileCreationMode
    {
        Private
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionDial = "android.intent.action.DIAL";

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; }
        public Android.Net.Uri Data { get; }
        public ActivityFlags Flags { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public interface ISharedPreferences
    {
        bool Contains(string key);
        string GetString(string key, string defValue);
        bool GetBoolean(string key, bool defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        float GetFloat(string key, float defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor Remove(string key);
        void Apply();
    }

    /// <summary>
    /// Preferences kept in a file, one "key=value" a line; an editor writes them on Apply.
    /// </summary>
    internal class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        private readonly string _path;
        private readonly Dictionary<string, string> _values;

        public SharedPreferences(string path)
        {
            _path = path;
            _values = File.Exists(path)
                ? File.ReadAllLines(path).Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1])
                : new Dictionary<string, string>();
        }

        public bool Contains(string key) => _values.ContainsKey(key);
        public string GetString(string key, string defValue) => Contains(key) ? _values[key] : defValue;
        public bool GetBoolean(string key, bool defValue) => Contains(key) ? bool.Parse(_values[key]) : defValue;
        public int GetInt(string key, int defValue) => Contains(key) ? int.Parse(_values[key]) : defValue;
        public long GetLong(string key, long defValue) => Contains(key) ? long.Parse(_values[key]) : defValue;
        public float GetFloat(string key, float defValue) => Contains(key) ? float.Parse(_values[key], System.Globalization.CultureInfo.InvariantCulture) : defValue;
        /// <summary>
        /// Edit returns the preferences themselves, so a Put is visible to reads before Apply,
        /// unlike Android, where an editor's changes show only after Apply or Commit; Apply here
        /// also writes the file at once instead of in the background.
        /// </summary>
        public ISharedPreferencesEditor Edit() => this;

        public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
        public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value.ToString());
        public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value.ToString());
        public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value.ToString());
        public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));

        public ISharedPreferencesEditor Remove(string key)
        {
            _values.Remove(key);
            return this;
        }

        public void Apply()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllLines(_path, _values.Select(p => p.Key + "=" + p.Value));
        }

        private ISharedPreferencesEditor Put(string key, string value)
        {
            _values[key] = value;
            return this;
        }
    }
}

namespace Android.Content.PM
{
    public class PackageInfo
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
    }

    /// <summary>
    /// Reads the installed package from the app's Properties/AndroidManifest.xml.
    /// </summary>
    public class PackageManager
    {
        internal static XElement Manifest =>
            XElement.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml"));

        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            var manifest = Manifest;
            if (manifest.Attribute("package")?.Value != packageName)
            {
                // A missing package throws InvalidOperationException here, where Android throws
                // PackageManager.NameNotFoundException.
                throw new InvalidOperationException("NameNotFoundException: " + packageName);
            }
            XNamespace android = "http://schemas.android.com/apk/res/android";
            return new PackageInfo { PackageName = packageName, VersionName = manifest.Attribute(android + "versionName")?.Value };
        }
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public class Theme
        {
            public string Name { get; set; }
            public int ResId { get; set; }
        }
    }

    /// <summary>
    /// The app's Assets/ folder.
    /// </summary>
    public class AssetManager
    {
        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        public static Uri Parse(string text) => new Uri(text);

        public override string ToString() => _text;
    }

    public class NetworkInfo
    {
        public bool IsConnected { get; set; }
    }

    public class ConnectivityManager
    {
        /// <summary>Whether the device is online; the device stand-in can start offline.</summary>
        public static bool IsOnline { get; set; } = true;

        public NetworkInfo ActiveNetworkInfo => IsOnline ? new NetworkInfo { IsConnected = true } : null;
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public static Color Transparent => new Color { A = 0 };

        public byte A { get; set; }
    }

    /// <summary>
    /// A font loaded from the app's assets; fails when the asset is missing, as Android does.
    /// </summary>
    public class Typeface
    {
        private Typeface(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public static Typeface CreateFromAsset(AssetManager assets, string path)
        {
            try
            {
                assets.Open(path).Dispose();
            }
            catch (IOException)
            {
                throw new InvalidOperationException("Font asset not found " + path);
            }
            return new Typeface(path);
        }
    }
}

namespace Android.Views
{
    public class View
    {
        public int[] Padding { get; private set; } = new int[4];
        public Android.Graphics.Color? BackgroundColor { get; private set; }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            Padding = new[] { left, top, right, bottom };
        }

        public void SetBackgroundColor(Android.Graphics.Color color)
        {
            BackgroundColor = color;
        }
    }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public Android.Graphics.Typeface Typeface { get; set; }
        public int Width { get; private set; }

        public void SetWidth(int pixels)
        {
            Width = pixels;
        }
    }

    public class Button : TextView
    {
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
    }

    public class Application : Context
    {
    }

    public class Activity : Context
    {
        public void RunOnUiThread(Action action)
        {
            // The action is always posted to the looper, even from the main thread, where Android
            // runs it at once.
            Looper.Post(action);
        }

        /// <summary>
        /// How the system starts an activity: the theme is applied, then OnCreate runs.
        /// </summary>
        public void Start(string themeName)
        {
            OnApplyThemeResource(new Resources.Theme { Name = themeName }, 0, true);
            OnCreate(null);
        }

        /// <summary>
        /// How the system ends an activity, as before it recreates it on a rotation.
        /// </summary>
        public void Destroy()
        {
            OnDestroy();
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnApplyThemeResource(Resources.Theme theme, int resid, bool first)
        {
            theme.ResId = resid;
        }
    }

    /// <summary>
    /// A dialog on show; the device prints the open ones and taps their buttons.
    /// </summary>
    public class AlertDialog
    {
        public static List<AlertDialog> Open { get; } = new List<AlertDialog>();

        public string Title { get; private set; }
        public string Message { get; private set; }
        public List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> Buttons { get; } = new List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();

        public void Click(string text)
        {
            var index = Buttons.FindIndex(b => b.Key == text);
            Open.Remove(this);
            // Which is -1 minus the button's index, so a negative button gives -2 only when a
            // positive one is also set, while Android always gives -1 and -2; a text that no
            // button has makes the index -1 and the lookup throw.
            Buttons[index].Value?.Invoke(this, new DialogClickEventArgs(-1 - index));
        }

        public class Builder
        {
            private readonly AlertDialog _dialog = new AlertDialog();

            public Builder(Context context)
            {
                if (context == null)
                {
                    throw new ArgumentNullException(nameof(context), "a dialog needs a context");
                }
            }

            public Builder SetTitle(string title)
            {
                _dialog.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                _dialog.Message = message;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                // Each call adds a button, where Android replaces an earlier positive button;
                // SetNegativeButton behaves the same way.
                _dialog.Buttons.Insert(0, new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler));
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog.Buttons.Add(new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler));
                return this;
            }

            public AlertDialog Show()
            {
                Open.Add(_dialog);
                return _dialog;
            }
        }
    }
}

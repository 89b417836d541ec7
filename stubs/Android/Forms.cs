// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init installs the Xamarin.Forms platform
// services of this machine (the main-thread looper, timers, an animation ticker driven by the
// looper, text measuring on a phone-sized screen, the system styles, the phone idiom) and
// registers the [assembly: ExportRenderer] and [assembly: Dependency] attributes; the renderers
// draw onto the Android.Widget stand-ins.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Android.Content.Context Context { get; private set; }

        public static void Init(Android.Content.Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices();
            // The idiom is fixed to Phone, whereas Android chooses Phone or Tablet from the
            // screen.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    internal class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var dictionary = new ResourceDictionary();
            var sizes = new Dictionary<string, double>
            {
                { Device.Styles.TitleStyleKey, 24 }, { Device.Styles.SubtitleStyleKey, 18 },
                { Device.Styles.BodyStyleKey, 14 }, { Device.Styles.CaptionStyleKey, 12 },
                { Device.Styles.ListItemTextStyleKey, 16 }, { Device.Styles.ListItemDetailTextStyleKey, 14 }
            };
            foreach (var size in sizes)
            {
                var style = new Style(typeof(Label));
                style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = size.Value });
                dictionary[size.Key] = style;
            }
            return dictionary;
        }
    }

    /// <summary>
    /// Animation ticks run on the looper; Advance moves the animations on by one 16 ms frame.
    /// </summary>
    public class AndroidTicker : Ticker
    {
        public static bool IsRunning { get; private set; }

        protected override void EnableTimer() => IsRunning = true;

        protected override void DisableTimer() => IsRunning = false;

        /// <summary>
        /// Animations move only when Advance is called, one 16 ms step per call, and not with the
        /// display's frames.
        /// </summary>
        public void Advance() => SendSignals(16);
    }

    internal class AndroidPlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => Thread.CurrentThread != Looper.MainThread;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Always Light, whereas Android reports the system's dark or light setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => Looper.Post(action);

        public Ticker CreateTicker() => new AndroidTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToArray();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small:
                case NamedSize.Caption: return 12;
                case NamedSize.Medium: return 16;
                case NamedSize.Large: return 20;
                case NamedSize.Title:
                case NamedSize.Header: return 24;
                case NamedSize.Subtitle: return 18;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new System.Net.Http.HttpClient())
            {
                return await client.GetStreamAsync(uri);
            }
        }

        /// <summary>
        /// Throws, whereas Xamarin.Forms on Android returns the app's isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) =>
            Forms.Context.StartActivity(new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(uri.ToString())));

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Looper.Post(() =>
            {
                if (!callback())
                {
                    timer.Dispose();
                }
            }), null, interval, interval);
        }

        public void QuitApplication() => Environment.Exit(0);

        /// <summary>
        /// Text is measured at half its font size a character and wraps at the width offered;
        /// entries, editors and buttons add their frame.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            string text = null;
            double fontSize = 14, frame = 0;
            switch (view)
            {
                case Label label:
                    text = label.FormattedText?.ToString() ?? label.Text;
                    fontSize = label.FontSize;
                    break;
                case Button button:
                    text = button.Text;
                    fontSize = button.FontSize;
                    frame = 24;
                    break;
                case Entry entry:
                    text = entry.Text ?? entry.Placeholder ?? "";
                    fontSize = entry.FontSize;
                    frame = 24;
                    break;
                case Editor editor:
                    text = editor.Text ?? "";
                    fontSize = editor.FontSize;
                    frame = 24;
                    break;
                case Picker picker:
                    text = picker.SelectedItem?.ToString() ?? picker.Title ?? "";
                    frame = 24;
                    break;
            }
            if (text == null)
            {
                return new SizeRequest(new Size(0, 0));
            }
            // Widths come from this fixed rule, not from the font: "Suivant" on a button at 14 is
            // 7 × 7 = 49 plus a frame of 24, giving 73 wide and 14 × 1.3 + 24 = 42.2 high.
            var width = Math.Max(text.Length * fontSize / 2, 1) + frame;
            var lines = double.IsInfinity(widthConstraint) || width <= widthConstraint ? 1 : Math.Ceiling(width / Math.Max(widthConstraint, 1));
            return new SizeRequest(new Size(Math.Min(width, widthConstraint), lines * fontSize * 1.3 + frame));
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsApplicationActivity : Activity
    {
        public static Application Application { get; private set; }

        protected void LoadApplication(Application application)
        {
            Application = application;
            Application.Current = application;
        }
    }

    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }
        global::Android.Views.View View { get; }
        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public class ViewRenderer<TView, TNativeView> : IVisualElementRenderer
        where TView : View where TNativeView : global::Android.Views.View, new()
    {
        public TView Element { get; private set; }
        public TNativeView Control { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;
        global::Android.Views.View IVisualElementRenderer.View => Control;

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = (TView)element;
            OnElementChanged(new ElementChangedEventArgs<TView>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            // ButtonRenderer and LabelRenderer add nothing, so the control is created but none of
            // the element's properties are copied to it, unlike the Xamarin.Forms renderers.
            if (e.NewElement != null && Control == null)
            {
                Control = new TNativeView();
            }
        }
    }

    public class ButtonRenderer : ViewRenderer<Button, global::Android.Widget.Button>
    {
    }

    public class LabelRenderer : ViewRenderer<Label, global::Android.Widget.TextView>
    {
    }

    /// <summary>
    /// Puts elements on screen: each one is enabled for layout, and the renderer registered for
    /// its type, if any, is created once and given the element.
    /// </summary>
    public static class Platform
    {
        private static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> Renderers =
            new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();

        public static IVisualElementRenderer GetRenderer(VisualElement element) =>
            Renderers.TryGetValue(element, out var renderer) ? renderer : null;

        /// <summary>
        /// The screen is fixed at 360 by 640 units, whatever device the app would really run on.
        /// </summary>
        public static Size ScreenSize { get; } = new Size(360, 640);

        /// <summary>
        /// Attaches a page and lays it out on the whole screen; a side menu takes four fifths of
        /// its width, the detail all of it.
        /// </summary>
        public static void Layout(Page page)
        {
            Attach(page);
            var screen = new Rectangle(Point.Zero, ScreenSize);
            if (page is MasterDetailPage masterDetail)
            {
                ((IMasterDetailPageController)masterDetail).MasterBounds = new Rectangle(0, 0, ScreenSize.Width * 0.8, ScreenSize.Height);
                ((IMasterDetailPageController)masterDetail).DetailBounds = screen;
            }
            if (page.Bounds != screen)
            {
                page.Layout(screen);
            }
        }

        public static void Attach(Element element)
        {
            if (element is VisualElement visual && !visual.IsPlatformEnabled)
            {
                visual.IsPlatformEnabled = true;
                var handler = Registrar.Registered.GetHandlerType(visual.GetType());
                if (handler != null)
                {
                    var renderer = (IVisualElementRenderer)Activator.CreateInstance(handler);
                    renderer.SetElement(visual);
                    Renderers.Add(visual, renderer);
                }
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
            {
                Attach(child);
            }
        }
    }
}

// The device stand-in: a console program that plays the Android phone. It starts the activity
// marked MainLauncher = true as Android does, runs the main thread's looper and the animation
// ticks, and after each command lays out the page on show and prints it as text. Commands:
// tap TEXT, type N TEXT, menu, back, wait SECONDS, crash, quit. Start with --offline for a
// device without a connection.
using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.OS;
using Xamarin.Forms;
using AlertArguments = Xamarin.Forms.Internals.AlertArguments;
using ActionSheetArguments = Xamarin.Forms.Internals.ActionSheetArguments;
using Ticker = Xamarin.Forms.Internals.Ticker;
using Xamarin.Forms.Platform.Android;
using Application = Xamarin.Forms.Application;

namespace AndroidDevice
{
    public class Phone
    {
        /// <summary>A dialog of the Xamarin.Forms page: an alert or an action sheet.</summary>
        private class FormsDialog
        {
            public string Title;
            public string Message;
            public List<string> Buttons;
            public Action<string> Choose;
        }

        /// <summary>What the screen shows of one element.</summary>
        private class Item
        {
            public VisualElement Element;
            public Rectangle Rect;
            public string Text;
            public bool IsTappable;
            public bool IsInput;
            public List<string> Texts = new List<string>();
        }

        private readonly List<FormsDialog> _dialogs = new List<FormsDialog>();
        private List<Item> _items = new List<Item>();
        private List<Page> _appeared = new List<Page>();

        public static int Main(string[] args)
        {
            // The culture is fixed to French for every run, whatever the host's settings, where a
            // device would use the locale its user chose.
            var culture = new CultureInfo("fr-FR");
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = culture;
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = culture;
            // Connectivity is one flag set for the whole run from --offline, not a live network
            // state that can change during the run as on a device.
            Android.Net.ConnectivityManager.IsOnline = !args.Contains("--offline");
            Console.OutputEncoding = Encoding.UTF8;
            var phone = new Phone();
            try
            {
                phone.Start();
                Console.WriteLine(phone.Screen());
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    Console.WriteLine("> " + line);
                    Console.WriteLine(phone.Execute(line.Trim()));
                }
                return 0;
            }
            catch (Exception exception)
            {
                Console.WriteLine("[device] the app has stopped: " + exception);
                return 1;
            }
        }

        /// <summary>
        /// Starts the launcher activity of the program's assemblies: theme, then OnCreate.
        /// </summary>
        public void Start()
        {
            Looper.Prepare();
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) =>
                _dialogs.Add(new FormsDialog
                {
                    Title = args.Title, Message = args.Message,
                    Buttons = new[] { args.Accept, args.Cancel }.Where(b => b != null).ToList(),
                    Choose = choice => args.SetResult(choice == args.Accept)
                }));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) =>
                _dialogs.Add(new FormsDialog
                {
                    Title = args.Title,
                    Buttons = args.Buttons.Concat(new[] { args.Destruction, args.Cancel }).Where(b => b != null).ToList(),
                    Choose = args.SetResult
                }));
            // the program's own activity first, then those of the app assemblies it was built with
            var type = ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")).Split(System.IO.Path.PathSeparator)
                .Where(file => file.StartsWith(AppContext.BaseDirectory))
                .Select(file => Assembly.Load(System.IO.Path.GetFileNameWithoutExtension(file)))
                .OrderBy(a => a != Assembly.GetEntryAssembly())
                .SelectMany(a => a.GetExportedTypes())
                .First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            // On a device the launcher comes from the manifest; here it is the first exported type
            // marked MainLauncher, the entry assembly's types before those of the other assemblies
            // beside it, and First throws when none is marked.
            var activity = (Activity)Activator.CreateInstance(type);
            Console.WriteLine($"[device] starting {activity.PackageName}/{type.FullName}");
            activity.Start(type.GetCustomAttribute<ActivityAttribute>().Theme);
            Settle(0);
        }

        public string Execute(string command)
        {
            var parts = command.Split(new[] { ' ' }, 2);
            var argument = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "tap":
                    Tap(argument);
                    break;
                case "type":
                    var typed = argument.Split(new[] { ' ' }, 2);
                    Type(int.Parse(typed[0]), typed.Length > 1 ? typed[1] : "");
                    break;
                case "menu":
                    if (CurrentRoot() is MasterDetailPage menu)
                    {
                        menu.IsPresented = !menu.IsPresented;
                    }
                    break;
                case "back":
                    Back();
                    break;
                case "wait":
                    Settle(double.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "crash":
                    Looper.Post(() => throw new InvalidOperationException("crash asked on the device"));
                    break;
                default:
                    return "[device] commands: tap TEXT, type N TEXT, menu, back, wait SECONDS, crash, quit";
            }
            Settle(0);
            return Screen();
        }

        /// <summary>
        /// Runs the main thread for at least the given seconds, then until no work is queued and
        /// no animation runs; animations advance a frame a tick, without waiting for the clock.
        /// </summary>
        public void Settle(double seconds)
        {
            var clock = Stopwatch.StartNew();
            var quietSince = 0L;
            // This main thread gives up after 30 seconds of wall time even with work queued or
            // animations running, while a device's main thread runs for as long as the app lives.
            while (clock.Elapsed.TotalSeconds < 30)
            {
                var busy = Looper.RunPending();
                if (AndroidTicker.IsRunning)
                {
                    ((AndroidTicker)Ticker.Default).Advance();
                    busy = true;
                }
                var pages = Pages().SelectMany(Chain).ToList();
                foreach (var page in _appeared.Except(pages))
                {
                    page.SendDisappearing();
                }
                foreach (var page in Pages())
                {
                    Platform.Layout(page);
                }
                foreach (var page in pages.Except(_appeared))
                {
                    page.SendAppearing();
                }
                _appeared = pages;
                if (busy)
                {
                    quietSince = clock.ElapsedMilliseconds;
                }
                else if (clock.Elapsed.TotalSeconds >= seconds && clock.ElapsedMilliseconds - quietSince > 200)
                {
                    return;
                }
                else
                {
                    Looper.WaitForWork(20);
                }
            }
        }

        private static Page CurrentRoot() => Application.Current?.MainPage;

        private static IEnumerable<Page> Pages()
        {
            var root = CurrentRoot();
            return root == null ? Enumerable.Empty<Page>() : root.Navigation.ModalStack.Prepend(root);
        }

        /// <summary>
        /// A page and those it shows: the menu and detail of a menu page, the current page of a
        /// navigation page.
        /// </summary>
        private static IEnumerable<Page> Chain(Page page)
        {
            var children = page is MasterDetailPage menu ? new[] { menu.Master, menu.Detail }
                : page is NavigationPage navigation ? new[] { navigation.CurrentPage } : new Page[0];
            return children.Where(c => c != null).SelectMany(Chain).Prepend(page);
        }

        /// <summary>
        /// The page on show: a modal page on top, else the side menu when open, else the current
        /// page of the detail.
        /// </summary>
        private static Page Shown()
        {
            var page = Pages().LastOrDefault();
            while (true)
            {
                switch (page)
                {
                    case MasterDetailPage menu:
                        page = menu.IsPresented ? menu.Master : menu.Detail;
                        break;
                    case NavigationPage navigation:
                        page = navigation.CurrentPage;
                        break;
                    default:
                        return page;
                }
            }
        }

        public string Screen()
        {
            var page = Shown();
            var text = new StringBuilder();
            text.AppendLine($"=== {page?.Title} ===");
            _items = new List<Item>();
            if (page != null)
            {
                // the whole length of a scrolled page is printed, not only its first screen
                Collect(page, Point.Zero, new Rectangle(0, 0, Platform.ScreenSize.Width, 1e6), _items);
            }
            var number = 0;
            foreach (var line in Lines(_items))
            {
                text.AppendLine(string.Join("   ", line.Select(i => i.IsInput ? $"[{++number}] {i.Text}" : i.Text)));
            }
            foreach (var dialog in Android.App.AlertDialog.Open)
            {
                text.AppendLine(Dialog(dialog.Title, dialog.Message, dialog.Buttons.Select(b => b.Key)));
            }
            foreach (var dialog in _dialogs)
            {
                text.AppendLine(Dialog(dialog.Title, dialog.Message, dialog.Buttons));
            }
            return text.ToString().TrimEnd();
        }

        private static string Dialog(string title, string message, IEnumerable<string> buttons)
        {
            return $"+-- {title} --" + (message == null ? "" : "\n| " + message) + "\n| " +
                   string.Join("  ", buttons.Select(b => $"( {b} )"));
        }

        /// <summary>Items in reading order: one line a row, left to right.</summary>
        private static List<List<Item>> Lines(List<Item> items)
        {
            var lines = new List<List<Item>>();
            foreach (var item in items.Where(i => i.Text != null).OrderBy(i => i.Rect.Y).ThenBy(i => i.Rect.X))
            {
                var last = lines.LastOrDefault();
                if (last != null && item.Rect.Y < last[0].Rect.Y + last[0].Rect.Height / 2)
                {
                    last.Add(item);
                    last.Sort((a, b) => a.Rect.X.CompareTo(b.Rect.X));
                }
                else
                {
                    lines.Add(new List<Item> { item });
                }
            }
            return lines;
        }

        /// <summary>
        /// Walks the visible elements: hidden, transparent, turned edge-on or clipped away ones
        /// are not on screen.
        /// </summary>
        private static void Collect(Element element, Point origin, Rectangle clip, List<Item> items, Item link = null)
        {
            if (element is VisualElement visual)
            {
                var rect = new Rectangle(origin.X + visual.X + visual.TranslationX, origin.Y + visual.Y + visual.TranslationY, visual.Width, visual.Height);
                if (!visual.IsVisible || visual.Opacity < 0.05 || Math.Abs(Math.Cos(visual.RotationX * Math.PI / 180)) < 0.05
                    || (visual is View && !clip.IntersectsWith(rect) && !(rect.Width <= 0 && rect.Height <= 0 && clip.Contains(rect.Location))))
                {
                    return;
                }
                if (visual is Layout layout && layout.IsClippedToBounds)
                {
                    clip = clip.Intersect(rect);
                }
                origin = visual is Page ? origin : rect.Location;
                var item = new Item { Element = visual, Rect = rect };
                var icon = (Platform.GetRenderer(visual)?.View as Android.Widget.TextView)?.Typeface != null;
                switch (visual)
                {
                    case Label label:
                        var text = label.FormattedText?.ToString() ?? label.Text;
                        text = icon ? Icon(text) : text;
                        if (link != null)
                        {
                            link.Texts.Add(text);
                            link.Text = string.Join(" ", link.Texts);
                            return;
                        }
                        item.Text = string.IsNullOrEmpty(text) ? null : text;
                        break;
                    case Button button:
                        item.Text = string.IsNullOrEmpty(button.Text) ? null : $"[ {(icon ? Icon(button.Text) : button.Text)} ]";
                        item.Texts.Add(icon ? Icon(button.Text) : button.Text);
                        item.IsTappable = true;
                        break;
                    case Entry entry:
                        item.Text = entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text ?? (entry.Placeholder == null ? "" : $"({entry.Placeholder})");
                        item.IsInput = true;
                        break;
                    case Editor editor:
                        item.Text = "{" + editor.Text + "}";
                        item.IsInput = true;
                        break;
                    case Image _:
                        item.Text = "(image)";
                        break;
                    case Picker picker:
                        item.Text = $"<{picker.Title}: {picker.SelectedItem}>";
                        item.IsInput = true;
                        break;
                    case View view when link == null && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                        item.IsTappable = true;
                        item.Text = "";
                        link = item;
                        break;
                }
                items.Add(item);
                if (link == item)
                {
                    foreach (var child in ((IElementController)element).LogicalChildren)
                    {
                        Collect(child, origin, clip, items, link);
                    }
                    item.Text = $"< {item.Text} >";
                    return;
                }
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                Collect(child, origin, clip, items, link);
            }
        }

        private static string Icon(string text) => string.Concat(text ?? "").Length == 1 ? $"{{{(int)text[0]:x4}}}" : text;

        /// <summary>
        /// Taps a dialog button, then a button or link of that text, else whatever tappable lies
        /// under the label of that text.
        /// </summary>
        private void Tap(string text)
        {
            var alert = Android.App.AlertDialog.Open.LastOrDefault(d => d.Buttons.Any(b => b.Key == text));
            if (alert != null)
            {
                alert.Click(text);
                return;
            }
            var dialog = _dialogs.LastOrDefault(d => d.Buttons.Contains(text));
            if (dialog != null)
            {
                _dialogs.Remove(dialog);
                dialog.Choose(text);
                return;
            }
            Screen();
            var target = _items.FirstOrDefault(i => i.IsTappable && (i.Texts.Contains(text) || i.Text == text));
            if (target == null)
            {
                var label = _items.FirstOrDefault(i => i.Text == text);
                target = label == null ? null : _items.LastOrDefault(i => i.IsTappable && i.Rect.Contains(label.Rect.Center));
            }
            switch (target?.Element)
            {
                case Button button:
                    ((IButtonController)button).SendClicked();
                    break;
                case View view:
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                    {
                        tap.SendTapped(view);
                    }
                    break;
                default:
                    Console.WriteLine($"[device] nothing to tap named \"{text}\"");
                    break;
            }
        }

        private void Type(int number, string text)
        {
            Screen();
            var input = Lines(_items).SelectMany(l => l).Where(i => i.IsInput).ElementAtOrDefault(number - 1)?.Element;
            switch (input)
            {
                case Entry entry:
                    entry.Text = text;
                    break;
                case Editor editor:
                    editor.Text = text;
                    break;
                case Picker picker:
                    picker.SelectedIndex = picker.Items.IndexOf(text);
                    break;
                default:
                    Console.WriteLine($"[device] no field {number}");
                    break;
            }
        }

        private void Back()
        {
            var root = CurrentRoot();
            var modal = root.Navigation.ModalStack.LastOrDefault();
            if (modal != null)
            {
                if (!modal.SendBackButtonPressed())
                {
                    root.Navigation.PopModalAsync();
                }
            }
            else if (!root.SendBackButtonPressed())
            {
                // Where a device would leave the app on a back press that no page handles, this
                // one keeps the page on show and only prints a note.
                Console.WriteLine("[device] nothing to go back to");
            }
        }
    }
}

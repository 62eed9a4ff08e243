// Stand-in for the phone (and its Xamarin.Forms renderers): shows the app's pages as text and takes
// the user's commands (type, tap, pick, check, tab, back), one a line. Tests use Run the same way.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public class Phone
    {
        static readonly MainThread mainThread = new MainThread();
        static readonly List<string> opened = new List<string>();
        readonly Application app;
        readonly List<AlertArguments> alerts = new List<AlertArguments>();
        List<Page> onScreen = new List<Page>();

        /// <summary>Sets up the platform, as a phone head's Forms.Init does, on this thread.</summary>
        public static void Init()
        {
            SynchronizationContext.SetSynchronizationContext(mainThread);
            // Where a phone's Device.OpenUri hands the address to another app, here it is only
            // noted as a line that the next screen prints first.
            Device.PlatformServices = new PlatformServices(mainThread, uri => opened.Add("opened " + uri));
            Device.Info = new PhoneDeviceInfo();
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
        }

        public Phone(Application app)
        {
            this.app = app;
            // Unlike a phone's modal dialog, an alert here stops only taps: Execute still applies
            // type, pick, check, tab and back to the page underneath.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => alerts.Add(alert));
            app.SendStart();
            Settle();
        }

        /// <summary>Runs one command and returns the screen that follows it.</summary>
        public string Run(string command)
        {
            SynchronizationContext.SetSynchronizationContext(mainThread);
            var found = Execute(command.Trim());
            Settle();
            return (found ? "" : "no such element: " + command.Trim() + "\n") + Screen();
        }

        bool Execute(string command)
        {
            var verb = command.Split(' ')[0];
            var rest = command.Substring(verb.Length).Trim();
            var name = rest.Split('=')[0].Trim();
            var value = rest.Contains("=") ? rest.Substring(rest.IndexOf('=') + 1).Trim() : "";
            var scope = Visible(Top()).ToList();
            switch (verb)
            {
                case "tap":
                    return alerts.Count > 0 ? TapAlert(rest) : Tap(rest, scope);
                case "type":
                    var input = scope.OfType<InputView>().FirstOrDefault(v => Placeholder(v)?.Trim() == name);
                    if (input != null)
                        input.Text = value;
                    return input != null;
                case "pick":
                    var picker = scope.OfType<Picker>().FirstOrDefault(p => p.Title == name);
                    var index = picker?.Items.IndexOf(value) ?? -1;
                    if (index >= 0)
                        picker.SelectedIndex = index;
                    return index >= 0;
                case "check":
                    var box = int.TryParse(rest, out var n) ? scope.OfType<CheckBox>().Where(c => c.IsEnabled).ElementAtOrDefault(n - 1) : null;
                    if (box != null)
                        box.IsChecked = !box.IsChecked;
                    return box != null;
                case "tab":
                    var tabs = Chain().OfType<TabbedPage>().LastOrDefault();
                    var tab = tabs?.Children.FirstOrDefault(p => p.Title == rest);
                    if (tab != null)
                        tabs.CurrentPage = tab;
                    return tab != null;
                case "back":
                    // The back button closes the top popup, else goes back a page where there is one.
                    if (PopupNavigation.Instance.PopupStack.Count > 0)
                    {
                        PopupNavigation.Instance.PopAsync();
                        return true;
                    }
                    // When no page handles the back button, a phone would let the system close the
                    // activity; here the false result is only reported as no such element.
                    return app.MainPage.SendBackButtonPressed();
                default:
                    return false;
            }
        }

        bool TapAlert(string text)
        {
            var alert = alerts[0];
            if (text != alert.Accept && text != alert.Cancel)
                return false;
            alerts.RemoveAt(0);
            alert.SetResult(text == alert.Accept);
            return true;
        }

        static bool Tap(string text, List<Element> scope)
        {
            var button = scope.OfType<Button>().FirstOrDefault(b => b.Text == text);
            if (button != null)
            {
                button.SendClicked();
                return true;
            }
            foreach (var list in scope.OfType<ListView>().Where(l => l.IsEnabled))
            {
                var cells = Cells(list);
                for (int i = 0; i < cells.Count; i++)
                {
                    if (cells[i].IsEnabled && Row(cells[i]).Contains(text))
                    {
                        list.NotifyRowTapped(i, cells[i]);
                        return true;
                    }
                }
            }
            foreach (var view in scope.OfType<View>())
            {
                var label = view as Label;
                var spans = label?.FormattedText?.Spans ?? new List<Span>();
                var gestures = text == "image" && view is Image ? view.GestureRecognizers
                    : label != null && label.Text == text ? view.GestureRecognizers
                    : spans.Where(s => s.Text == text).SelectMany(s => s.GestureRecognizers).ToList();
                var tap = gestures.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (tap != null)
                {
                    tap.SendTapped(view);
                    return true;
                }
            }
            return false;
        }

        /// <summary>Pumps the main thread and brings pages on and off screen until all is still.</summary>
        void Settle()
        {
            for (int round = 0; round < 100; round++)
            {
                mainThread.Pump();
                // A renderer makes the rows it shows before the screen is drawn.
                foreach (var list in Chain().Where(p => !(p is IPageContainer<Page>)).SelectMany(Visible).OfType<ListView>().ToList())
                    Cells(list);
                mainThread.Pump();
                var chain = Chain();
                var gone = onScreen.Where(p => !chain.Contains(p)).Reverse().ToList();
                var come = chain.Where(p => !onScreen.Contains(p)).ToList();
                if (gone.Count == 0 && come.Count == 0)
                    return;
                onScreen = chain;
                foreach (var page in gone)
                    page.SendDisappearing();
                foreach (var page in come)
                {
                    page.IsPlatformEnabled = true;
                    page.SendAppearing();
                }
            }
        }

        /// <summary>The pages on screen: the main page, the current page of each container, the popups.</summary>
        List<Page> Chain()
        {
            var chain = new List<Page>();
            for (var page = app.MainPage; page != null; page = (page as IPageContainer<Page>)?.CurrentPage)
                chain.Add(page);
            chain.AddRange(PopupNavigation.Instance.PopupStack);
            return chain;
        }

        Page Top()
        {
            return Chain().Last();
        }

        public string Screen()
        {
            var screen = new StringBuilder();
            foreach (var line in opened)
                screen.AppendLine(line);
            opened.Clear();
            var pages = Chain().Where(p => !PopupNavigation.Instance.PopupStack.Contains(p)).ToList();
            var tabs = pages.OfType<TabbedPage>().LastOrDefault();
            screen.Append("== " + pages.Last().GetType().Name + " ==");
            if (tabs != null)
                screen.Append(" tabs: " + string.Join(" | ", tabs.Children.Select(p => p == tabs.CurrentPage ? "[" + p.Title + "]" : p.Title)));
            screen.AppendLine();
            Print(pages.Last(), screen);
            foreach (var popup in PopupNavigation.Instance.PopupStack)
            {
                screen.AppendLine("== popup " + popup.GetType().Name + " ==");
                Print(popup, screen);
            }
            if (alerts.Count > 0)
            {
                var alert = alerts[0];
                screen.AppendLine("!! " + alert.Title + ": " + alert.Message
                    + (alert.Accept != null ? " (" + alert.Accept + ")" : "") + " (" + alert.Cancel + ")");
            }
            return screen.ToString();
        }

        static void Print(Element root, StringBuilder screen)
        {
            foreach (var element in Visible(root))
            {
                if (element is ListView list)
                {
                    foreach (var cell in Cells(list))
                        screen.AppendLine("- " + Row(cell));
                    continue;
                }
                var text = Text(element);
                if (!string.IsNullOrEmpty(text))
                    screen.AppendLine(text);
            }
        }

        static string Row(Cell cell)
        {
            var view = (cell as ViewCell)?.View;
            return view == null ? "" : string.Join(" | ", Visible(view).Select(Text).Where(t => !string.IsNullOrEmpty(t)));
        }

        static List<Cell> Cells(ListView list)
        {
            var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            return Enumerable.Range(0, items.Count).Select(i => items[i]).ToList();
        }

        static IEnumerable<Element> Visible(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            if (element is ListView)
                yield break;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var descendant in Visible(child))
                    yield return descendant;
        }

        static string Placeholder(InputView input)
        {
            return (input as Entry)?.Placeholder ?? (input as Editor)?.Placeholder;
        }

        static string Text(Element element)
        {
            switch (element)
            {
                case Label label:
                    return label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                case InputView input:
                    var text = input.Text ?? "";
                    return "[" + Placeholder(input) + ": " + ((input as Entry)?.IsPassword == true ? new string('*', text.Length) : text) + "]";
                case Button button:
                    return "(" + button.Text + ")";
                case CheckBox box:
                    return box.IsChecked ? "[x]" : "[ ]";
                case Picker picker:
                    return "<" + picker.Title + ": " + (picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "") + ">";
                case ProgressBar bar:
                    return "[progress " + Math.Round(bar.Progress * 100) + "%]";
                case Image image:
                    return "[image: " + Source(image.Source) + "]";
                default:
                    return null;
            }
        }

        static string Source(ImageSource source)
        {
            if (source is FileImageSource file)
                return file.File;
            if (source is StreamImageSource stream)
            {
                using (var data = stream.Stream(CancellationToken.None).Result)
                using (var copy = new MemoryStream())
                {
                    data.CopyTo(copy);
                    return copy.Length + " bytes";
                }
            }
            return "";
        }
    }
}

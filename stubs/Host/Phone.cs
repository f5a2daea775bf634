// Stand-in for the phone (no Android here): it starts the app as MainApplication does, gives
// Essentials, the dispatcher and alerts what the device gives them, shows each screen as text
// and turns the user's commands into taps, typing, swipes and the back button.
using System.Reflection;
using ItchioInsights.Mobile.Views;
using Microsoft.Maui.Controls.Internals;
using Syncfusion.Maui.TabView;

namespace ItchioInsights.Host;

public sealed class Phone
{
    public UiThread Ui { get; } = new();
    public Network Network { get; } = new();
    public bool NextAnswer { get; set; } = true;
    public Window Window { get; private set; }
    public Shell Shell => Window?.Page as Shell;
    public Page CurrentPage => Shell?.CurrentPage;

    public string PreferencesFile { get; }

    public Phone(string preferencesFile)
    {
        PreferencesFile = preferencesFile;
        DispatcherProvider.SetCurrent(Ui);
        typeof(MainThread).GetMethod("SetCustomImplementation", BindingFlags.Static | BindingFlags.NonPublic)!
            .Invoke(null, [() => Ui.IsMainThread, (Action<Action>)(action => ((IDispatcher)Ui).Dispatch(action))]);
        HttpClient.DefaultProxy = Network;
        DependencyService.RegisterSingleton<Microsoft.Maui.Controls.Internals.IFontNamedSizeService>(new PhoneFontSizes());
        SetEssential(typeof(Preferences), "SetDefault", new FilePreferences(preferencesFile));
        SetEssential(typeof(Browser), "SetDefault", new PrintingBrowser());
        SetEssential(typeof(Share), "SetDefault", new PrintingShare());
        SetEssential(typeof(Connectivity), "SetCurrent", Network);
        SetEssential(typeof(AppInfo), "SetCurrent", new AssemblyAppInfo(typeof(MauiProgram).Assembly));
        SetEssential(typeof(DeviceInfo), "SetCurrent", new PhoneInfo());
    }

    public static void SetEssential(Type essential, string setter, object implementation) =>
        essential.GetMethod(setter, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!
            .Invoke(null, [implementation]);

    /// <summary>Starts the app as the Android head does and waits for its first screen.</summary>
    public string Start()
    {
        Ui.Invoke(() =>
        {
            var mauiApp = MauiProgram.CreateMauiApp();
            var context = new MauiContext(new DeviceServices(mauiApp.Services, this));
            var app = mauiApp.Services.GetRequiredService<IApplication>();
            Window = (Window)app.CreateWindow(new ActivationState(context));
            Window.Handler = new ElementHandler(context);
            Shell.Handler = new ElementHandler(context);
            Shell.SendAppearing();
        });
        WaitIdle();
        return Screen();
    }

    /// <summary>Creates the current ShellContent's page, as a platform does when it shows it.</summary>
    bool ShowCurrentContent()
    {
        if (Shell?.CurrentItem?.CurrentItem?.CurrentItem is not IShellContentController content || content.Page != null)
            return false;
        content.GetOrCreateContent();
        return true;
    }

    void WaitIdle()
    {
        do Ui.WaitIdle(TimeSpan.FromSeconds(60));
        while (Ui.Invoke(ShowCurrentContent));
    }

    /// <summary>Runs one user command, waits until the app is idle and returns the screen.</summary>
    public string Run(string line)
    {
        var parts = line.Trim().Split(' ', 2);
        var verb = parts[0].ToLowerInvariant();
        var arg = parts.Length > 1 ? parts[1].Trim() : "";
        string note = null;
        try
        {
            note = Ui.Invoke(() => Do(verb, arg));
        }
        catch (Exception ex)
        {
            note = $"[crash] {ex.GetType().Name}: {ex.Message}";
        }
        WaitIdle();
        return (note is null ? "" : note + Environment.NewLine) + Screen();
    }

    string Do(string verb, string arg)
    {
        var page = CurrentPage;
        switch (verb)
        {
            case "tap":
                return Tap(arg) ? null : $"(nothing shows \"{arg}\" to tap)";
            case "type":
                var field = Find<InputView>(page).FirstOrDefault();
                if (field is null) return "(no field on this screen)";
                field.Text = arg;
                return null;
            case "item":
                var list = Find<ItemsView>(page).FirstOrDefault(v => v is not CarouselView);
                var items = list?.ItemsSource?.Cast<object>().ToList() ?? [];
                if (!int.TryParse(arg, out var n) || n < 1 || n > items.Count) return "(no such item)";
                return TapIn(Screens.Realize(list, list.ItemTemplate, items[n - 1])) ? null : "(the item has nothing to tap)";
            case "swipe":
                var carousel = Find<CarouselView>(page).FirstOrDefault();
                if (carousel is null) return "(nothing to swipe)";
                var panels = carousel.ItemsSource?.Cast<object>().ToList() ?? [];
                if (carousel.Position + 1 >= panels.Count) return "(already on the last panel)";
                carousel.Position++;
                carousel.CurrentItem = panels[carousel.Position];
                return null;
            case "tab":
                var tabs = Find<SfTabView>(page).FirstOrDefault();
                if (tabs is null || !int.TryParse(arg, out var t) || t < 1 || t > tabs.Items.Count) return "(no such tab)";
                tabs.SelectedIndex = t - 1;
                return null;
            case "pull":
                var refresh = Find<RefreshView>(page).FirstOrDefault();
                if (refresh is null) return "(nothing to refresh)";
                refresh.IsRefreshing = true;
                return null;
            case "back":
                return Shell.SendBackButtonPressed() ? null : "(the app goes to the background)";
            case "answer":
                NextAnswer = arg.Equals("yes", StringComparison.OrdinalIgnoreCase);
                return $"(alerts are answered {(NextAnswer ? "yes" : "no")})";
            case "network":
                Network.IsOn = arg.Equals("on", StringComparison.OrdinalIgnoreCase);
                return $"(network {(Network.IsOn ? "on" : "off")})";
            case "show":
            case "":
                return null;
            default:
                return "(commands: tap TEXT, type TEXT, item N, swipe, tab N, pull, back, answer yes|no, network on|off, show, quit)";
        }
    }

    bool Tap(string text)
    {
        var page = CurrentPage;
        var toolbar = page?.ToolbarItems.FirstOrDefault(i => Same(i.Text, text));
        if (toolbar != null)
        {
            ((IMenuItemController)toolbar).Activate();
            return true;
        }
        var tile = Find<InsightsCategoryButtonView>(page).FirstOrDefault(v => Same(v.Text, text));
        if (tile != null)
        {
            tile.Command?.Execute(null);
            return true;
        }
        var button = Find<Button>(page).FirstOrDefault(b => Same(b.Text, text));
        if (button != null)
        {
            button.SendClicked();
            return true;
        }
        var tappable = Find<View>(page).FirstOrDefault(v =>
            v.GestureRecognizers.OfType<TapGestureRecognizer>().Any() && Screens.Shows(v, text));
        if (tappable != null) return TapIn(tappable);
        var tab = Shell.CurrentItem is TabBar bar ? bar.Items.FirstOrDefault(s => Same(Screens.TabName(s), text)) : null;
        if (tab != null)
        {
            Shell.GoToAsync("//" + tab.CurrentItem.Route);
            return true;
        }
        return false;
    }

    static bool TapIn(View view)
    {
        var button = Find<Button>(view).FirstOrDefault();
        if (button != null)
        {
            button.SendClicked();
            return true;
        }
        var tap = Find<View>(view).SelectMany(v => v.GestureRecognizers.OfType<TapGestureRecognizer>()).FirstOrDefault();
        tap?.Command?.Execute(tap.CommandParameter);
        return tap != null;
    }

    static bool Same(string a, string b) => string.Equals(a?.Trim(), b, StringComparison.OrdinalIgnoreCase);

    /// <summary>The visible elements of the type, in screen order.</summary>
    public static IEnumerable<T> Find<T>(Element root) where T : Element
    {
        if (root is null || root is VisualElement { IsVisible: false }) yield break;
        if (root is T match) yield return match;
        var children = root is SfTabView tabs
            ? tabs.Items.Where(i => i.IsSelected).Cast<Element>()
            : ((IVisualTreeElement)root).GetVisualChildren().OfType<Element>();
        foreach (var child in children)
            foreach (var found in Find<T>(child))
                yield return found;
    }

    public string Screen()
    {
        try { return Ui.Invoke(() => { ScrollCarousels(); return Screens.Render(Shell); }); }
        catch (Exception ex) { return $"[crash] drawing the screen: {ex.GetBaseException().Message}{Environment.NewLine}"; }
    }

    readonly HashSet<CarouselView> _scrolling = new();

    /// <summary>Scrolls a carousel when the app asks, as the platform does.</summary>
    void ScrollCarousels()
    {
        foreach (var carousel in Find<CarouselView>(CurrentPage).Where(_scrolling.Add))
        {
            carousel.Handler = new ElementHandler(Shell.Handler.MauiContext);
            carousel.ScrollToRequested += (_, e) =>
            {
                var panels = carousel.ItemsSource?.Cast<object>().ToList() ?? [];
                var index = e.Mode == ScrollToMode.Position ? e.Index : panels.IndexOf(e.Item);
                if (index < 0 || index >= panels.Count) return;
                carousel.Position = index;
                carousel.CurrentItem = panels[index];
            };
        }
    }

    /// <summary>Answers the app's alerts as the phone's dialogs would, printing each.</summary>
    public class Alerts : DispatchProxy
    {
        public Phone Phone { get; set; }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            if (method.Name == "OnAlertRequested" && args[1] is AlertArguments alert)
            {
                var buttons = alert.Accept is null ? alert.Cancel : $"{alert.Accept}/{alert.Cancel}";
                Console.WriteLine($"[alert] {alert.Title}: {alert.Message} [{buttons}]");
                var yes = alert.Accept is not null && Phone.NextAnswer;
                if (alert.Accept is not null) Console.WriteLine($"[alert] answered {(yes ? alert.Accept : alert.Cancel)}");
                // The alert resolves at once without waiting for anyone: a one-button alert gets
                // false and a two-button alert gets NextAnswer, whereas a phone's dialog waits
                // until the user taps a button.
                alert.SetResult(yes);
            }
            // Only alerts get an answer here; action sheets and prompts are ignored, so awaiting
            // them never finishes, while on a phone they complete once the user picks or types.
            return null;
        }
    }

    /// <summary>The app's services plus the alert dialogs the window looks up.</summary>
    sealed class DeviceServices(IServiceProvider app, Phone phone) : IServiceProvider
    {
        static readonly Type Subscription =
            typeof(Page).Assembly.GetType("Microsoft.Maui.Controls.Platform.IAlertManagerSubscription");
        object _alerts;

        public object GetService(Type serviceType)
        {
            if (serviceType != Subscription) return app.GetService(serviceType);
            if (_alerts is null)
            {
                _alerts = DispatchProxy.Create(Subscription, typeof(Alerts));
                ((Alerts)_alerts).Phone = phone;
            }
            return _alerts;
        }
    }

    /// <summary>A handler with no native view: it only carries the MauiContext.</summary>
    sealed class ElementHandler(IMauiContext context) : IViewHandler
    {
        public IMauiContext MauiContext => context;
        public IElement VirtualView { get; private set; }
        public object PlatformView => null;
        public object ContainerView => null;
        public bool HasContainer { get; set; }
        IView IViewHandler.VirtualView => VirtualView as IView;
        /// <summary>
        /// Ignores the context it is given and keeps the constructor's, unlike MAUI's
        /// ElementHandler, which takes the new one.
        /// </summary>
        public void SetMauiContext(IMauiContext mauiContext) { }
        public void SetVirtualView(IElement view) => VirtualView = view;
        /// <summary>
        /// Property changes go nowhere, where a MAUI handler would run its property mapper to
        /// update the native view.
        /// </summary>
        public void UpdateValue(string property) { }
        /// <summary>
        /// Commands sent to the handler are dropped, where a MAUI handler would run them through
        /// its command mapper.
        /// </summary>
        public void Invoke(string command, object args = null) { }
        public void DisconnectHandler() { }
        /// <summary>
        /// Every view measured through this handler reports a zero size, unlike a MAUI platform
        /// handler, which measures its native view.
        /// </summary>
        public Size GetDesiredSize(double widthConstraint, double heightConstraint) => Size.Zero;
        public void PlatformArrange(Rect frame) { }
    }
}

// Part of the phone stand-in: what the device provides to Essentials. Preferences live in a
// JSON file (a setting names it), the browser and the share sheet print what they are asked,
// the network can be switched off, and app and device facts come from the app's assembly.
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Text.Json;

namespace ItchioInsights.Host;

public sealed class FilePreferences(string path) : IPreferences
{
    readonly Dictionary<string, string> _values = File.Exists(path)
        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new()
        : new();

    public bool ContainsKey(string key, string sharedName) => _values.ContainsKey(key);
    public void Remove(string key, string sharedName) { _values.Remove(key); Save(); }
    public void Clear(string sharedName) { _values.Clear(); Save(); }
    public void Set<T>(string key, T value, string sharedName)
    {
        if (value is null) _values.Remove(key);
        else _values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
        Save();
    }
    public T Get<T>(string key, T defaultValue, string sharedName) =>
        _values.TryGetValue(key, out var raw) ? (T)Convert.ChangeType(raw, typeof(T), CultureInfo.InvariantCulture) : defaultValue;

    void Save()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
        File.WriteAllText(path, JsonSerializer.Serialize(_values, new JsonSerializerOptions
        {
            WriteIndented = true,
            Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        }));
    }
}

public sealed class PrintingBrowser : IBrowser
{
    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
    {
        Console.WriteLine($"[browser] opened {uri}");
        return Task.FromResult(true);
    }
}

public sealed class PrintingShare : IShare
{
    public Task RequestAsync(ShareTextRequest request)
    {
        Console.WriteLine($"[share] {request.Title}: {request.Text}");
        return Task.CompletedTask;
    }
    public Task RequestAsync(ShareFileRequest request) => Task.CompletedTask;
    public Task RequestAsync(ShareMultipleFilesRequest request) => Task.CompletedTask;
}

/// <summary>
/// The phone's network: with it off, Connectivity reports no internet and every HTTP request of
/// the process goes to a closed port, as it fails on a phone without network. The process's
/// HttpClients keep the first proxy they see, so every instance asks the newest phone's network.
/// </summary>
public sealed class Network : IConnectivity, IWebProxy
{
    static Network s_current;

    public Network() => s_current = this;

    public bool IsOn { get; set; } = true;
    public NetworkAccess NetworkAccess => IsOn ? NetworkAccess.Internet : NetworkAccess.None;
    public IEnumerable<ConnectionProfile> ConnectionProfiles =>
        IsOn ? [ConnectionProfile.WiFi] : [];
    public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

    public ICredentials Credentials { get; set; }
    public Uri GetProxy(Uri destination) => new("http://127.0.0.1:9");
    public bool IsBypassed(Uri host) => s_current.IsOn;
}

public sealed class AssemblyAppInfo(Assembly app) : IAppInfo
{
    public string PackageName => app.GetName().Name;
    public string Name => app.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? PackageName;
    public string VersionString =>
        app.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion.Split('+')[0]
        ?? Version.ToString();
    public Version Version => app.GetName().Version;
    public string BuildString => Version.Build.ToString();
    public void ShowSettingsUI() { }
    public AppTheme RequestedTheme => AppTheme.Light;
    public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
}

public sealed class PhoneInfo : IDeviceInfo
{
    public string Model => "Stand-in phone";
    public string Manufacturer => "Host";
    public string Name => "phone";
    public string VersionString => "14";
    public Version Version => new(14, 0);
    public DevicePlatform Platform => DevicePlatform.Android;
    public DeviceIdiom Idiom => DeviceIdiom.Phone;
    public DeviceType DeviceType => DeviceType.Virtual;
}

/// <summary>The phone's named font sizes, in Android's scale.</summary>
public sealed class PhoneFontSizes : Microsoft.Maui.Controls.Internals.IFontNamedSizeService
{
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10,
        NamedSize.Small => 14,
        NamedSize.Medium => 17,
        NamedSize.Large => 22,
        NamedSize.Body => 16,
        NamedSize.Title => 24,
        NamedSize.Caption => 12,
        _ => 14,
    };
}

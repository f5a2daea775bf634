// Stand-in for Syncfusion.Licensing: a licence check with no licence server here, so it
// refuses every key and says so on standard error.
namespace Syncfusion.Licensing;

public static class SyncfusionLicenseProvider
{
    public static void RegisterLicense(string licenseKey)
    {
        System.Console.Error.WriteLine("Syncfusion licence key refused: the controls run unlicensed.");
    }
}

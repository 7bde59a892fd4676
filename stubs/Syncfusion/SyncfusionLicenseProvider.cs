// Stand-in for Syncfusion.Licensing.SyncfusionLicenseProvider (Syncfusion Essential Studio licensing):
// keeps the registered key; it validates nothing and reports no key as valid.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        private static string licenseKey;

        public static void RegisterLicense(string licenseKey) => SyncfusionLicenseProvider.licenseKey = licenseKey;
    }
}

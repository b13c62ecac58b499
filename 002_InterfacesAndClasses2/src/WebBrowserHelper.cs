using Microsoft.Win32;

namespace InterfacesAndClasses2
{
    /// <summary>
    /// Settings for the WebBrowser control of this program.
    /// </summary>
    public static class WebBrowserHelper
    {
        private const string BrowserEmulationKey = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";

        /// <summary>
        /// Makes the WebBrowser control of "appName.exe" emulate the given Internet Explorer
        /// version (for example 11000 for IE 11) for the current user.
        /// </summary>
        public static void FixBrowserVersion(string appName, int version)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(BrowserEmulationKey))
            {
                key.SetValue(appName + ".exe", version, RegistryValueKind.DWord);
            }
        }
    }
}

using Microsoft.Win32;

namespace BELMETO.Models
{
    /// <summary>
    /// Settings kept in the current user's registry, one key for each application part.
    /// </summary>
    public static class RegistryHelper
    {
        private const string Root = @"Software\PrileLin\";

        /// <summary>
        /// The setting's text, or the default when it was never saved.
        /// </summary>
        public static string GetSetting(string section, string key, string defaultValue)
        {
            using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(Root + section))
            {
                return registryKey?.GetValue(key) as string ?? defaultValue;
            }
        }

        public static void SaveSetting(string section, string key, string value)
        {
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(Root + section))
            {
                registryKey.SetValue(key, value);
            }
        }
    }
}

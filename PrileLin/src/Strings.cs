namespace PrileLin
{
    /// <summary>
    /// Text keys that the point-cloud view names with nameof, so that a misspelt key fails to
    /// compile. Each member gives the loaded text of its own key.
    /// </summary>
    internal static class Strings
    {
        internal static string MB_0053 => Program.Language[nameof(MB_0053)];
        internal static string MB_0055 => Program.Language[nameof(MB_0055)];
        internal static string MB_0056 => Program.Language[nameof(MB_0056)];
        internal static string MB_0057 => Program.Language[nameof(MB_0057)];
        internal static string MB_0058 => Program.Language[nameof(MB_0058)];
        internal static string MB_0151 => Program.Language[nameof(MB_0151)];
        internal static string MB_0204 => Program.Language[nameof(MB_0204)];
        internal static string MB_0209 => Program.Language[nameof(MB_0209)];
        internal static string TT_0017 => Program.Language[nameof(TT_0017)];
        internal static string TT_0018 => Program.Language[nameof(TT_0018)];
    }
}

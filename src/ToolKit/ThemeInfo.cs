namespace UNotepad.ToolKit
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows;

    public static class ThemeInfo
    {
        [DllImport("uxtheme.dll")]
        private static extern bool IsThemeActive();

        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
        private static extern int GetCurrentThemeName(StringBuilder pszThemeFileName, int cchMaxNameChars, StringBuilder pszColorBuff, int cchMaxColorChars, StringBuilder pszSizeBuff, int cchMaxSizeChars);

        /// <summary>
        /// The Windows visual style in use, from the name of the current theme file (aero.msstyles
        /// and so on). Classic when no visual style is active, high contrast is on, or the theme
        /// file is not one of the known styles.
        /// </summary>
        public static SysTheme GetCurrentTheme()
        {
            if (!IsThemeActive() || SystemParameters.HighContrast)
            {
                return SysTheme.Classic;
            }

            StringBuilder themeFileName = new StringBuilder(260);

            if (GetCurrentThemeName(themeFileName, themeFileName.Capacity, null, 0, null, 0) != 0)
            {
                return SysTheme.Classic;
            }

            switch (Path.GetFileNameWithoutExtension(themeFileName.ToString()).ToLowerInvariant())
            {
                case "aero":
                    // Windows 8 (6.2) and later draw the flat Aero2 style from the same file.
                    return Environment.OSVersion.Version >= new Version(6, 2) ? SysTheme.Aero2 : SysTheme.Aero;

                case "aerolite":
                    return SysTheme.AeroLite;

                case "luna":
                    return SysTheme.Luna;

                case "royale":
                    return SysTheme.Royale;

                case "zune":
                    return SysTheme.Zune;

                default:
                    return SysTheme.Classic;
            }
        }
    }
}

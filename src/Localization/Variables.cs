/*
 * Supplies the localized default file name and the file-dialog filter labels. Each one is chosen
 * on every read from App.Language.Name, giving Russian for an exact "ru-RU" and English otherwise.
 */
namespace UNotepad.Localization
{
    using System.Text;
    using System.Windows.Markup;
    internal static class Variables
    {
        private static string CurrentLanguage => App.Language.Name;
        /// <summary>
        /// Default file name, which includes the .txt extension in both languages.
        /// </summary>
        internal static string UnNamedFile => Get_UnNamedFile();
        private static string Get_UnNamedFile()
        {
            StringBuilder stringBuilder = new StringBuilder();
            switch (CurrentLanguage)
            {
                case "ru-RU":
                    stringBuilder.Append("Безымянный.txt");
                    break;

                default:
                    stringBuilder.Append("Untitled.txt");
                    break;
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Holds only the label with no wildcard pattern, so a dialog filter string needs the
        /// pattern added after it.
        /// </summary>
        internal static string TextFilesFormat => Get_TextFilesFormat();
        private static string Get_TextFilesFormat()
        {
            StringBuilder stringBuilder = new StringBuilder();
            switch (CurrentLanguage)
            {
                case "ru-RU":
                    stringBuilder.Append("Текстовые файлы");
                    break;

                default:
                    stringBuilder.Append("Text files");
                    break;
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Same form as TextFilesFormat: a bare label without any pattern.
        /// </summary>
        internal static string AllFilesFormat => Get_AllFilesFormat();
        private static string Get_AllFilesFormat()
        {
            StringBuilder stringBuilder = new StringBuilder();
            switch (CurrentLanguage)
            {
                case "ru-RU":
                    stringBuilder.Append("Все файлы");
                    break;

                // Any language but Russian, including a blank name, yields the English label.
                default:
                    stringBuilder.Append("All files");
                    break;
            }

            return stringBuilder.ToString();
        }
    }
}

/*
 * Supplies user-facing message strings in the application's current language. Each internal
 * property calls a private builder that reads App.Language.Name afresh. The builder returns
 * Russian text when the name is exactly "ru-RU" and English text for every other culture name.
 * Nothing is cached, so a language change takes effect on the next read. The labels that end in a
 * colon expect the caller to append a value.
 */
namespace UNotepad.Localization
{
    using System.Text;
    internal static class Messages
    {
        /// <summary>
        /// Evaluated on every access. The switches below compare it with an exact, case-sensitive
        /// string match, so a neutral "ru" name falls through to English.
        /// </summary>
        private static string CurrentLanguage => App.Language.Name;

        internal static string SaveFileQuestion => Get_SaveFileQuestion();
        /// <summary>
        /// The StringBuilder receives a single Append, so the result equals the chosen literal.
        /// </summary>
        private static string Get_SaveFileQuestion()
        {
            StringBuilder stringBuilder = new StringBuilder();
            switch (CurrentLanguage)
            {
                case "ru-RU":
                    stringBuilder.Append("Сохранить этот файл?");
                    break;

                // The default branch covers every language other than Russian, including an empty
                // or unrecognised name.
                default:
                    stringBuilder.Append("Save this file?");
                    break;
            }

            return stringBuilder.ToString();
        }
        
        /// <summary>
        /// One text covers both a wrong password and any other decryption failure, and it does not
        /// say which one occurred.
        /// </summary>
        internal static string CryptographerDecryptErrorMessage => Get_CryptographerDecryptErrorMessage();
        private static string Get_CryptographerDecryptErrorMessage()
        {
            StringBuilder stringBuilder = new StringBuilder();
            switch (CurrentLanguage)
            {
                case "ru-RU":
                    stringBuilder.Append("Неверный пароль или ошибка при расшифровке текста!");
                    break;

                default:
                    stringBuilder.Append("Incorrect password, or error when decrypting text!");
                    break;
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Text for a search that found zero matches.
        /// </summary>
        internal static string Search_NoResults => Get_Search_NoResults();
        private static string Get_Search_NoResults()
        {
            StringBuilder stringBuilder = new StringBuilder();
            switch (CurrentLanguage)
            {
                case "ru-RU":
                    stringBuilder.Append("Совпадений не найдено!");
                    break;

                default:
                    stringBuilder.Append("No matches found!");
                    break;
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Ends with a colon and no trailing space. For example, a caller that adds a space and 3
        /// matches gets "Count: 3".
        /// </summary>
        internal static string Search_Count => Get_Search_Count();
        private static string Get_Search_Count()
        {
            StringBuilder stringBuilder = new StringBuilder();
            switch (CurrentLanguage)
            {
                case "ru-RU":
                    stringBuilder.Append("Кол-во:");
                    break;

                default:
                    stringBuilder.Append("Count:");
                    break;
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// A stand-alone sentence ending in an exclamation mark; unlike the colon labels, it takes
        /// no appended value.
        /// </summary>
        internal static string Update_NoUpdatesAvailable => Get_Update_NoUpdatesAvailable();
        private static string Get_Update_NoUpdatesAvailable()
        {
            StringBuilder stringBuilder = new StringBuilder();
            switch (CurrentLanguage)
            {
                case "ru-RU":
                    stringBuilder.Append("Нет доступных обновлений!");
                    break;

                default:
                    stringBuilder.Append("No Updates Available!");
                    break;
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Like Search_Count, this ends with a colon and no trailing space; callers add the new
        /// version after a space.
        /// </summary>
        internal static string Update_UpdateAvailable => Get_Update_UpdateAvailable();
        /// <summary>
        /// Under "ru-RU", with version 2.1 appended after a space, the result reads "Доступна новая
        /// версия: 2.1".
        /// </summary>
        private static string Get_Update_UpdateAvailable()
        {
            StringBuilder stringBuilder = new StringBuilder();
            switch (CurrentLanguage)
            {
                case "ru-RU":
                    stringBuilder.Append("Доступна новая версия:");
                    break;

                default:
                    stringBuilder.Append("A new version is available:");
                    break;
            }

            return stringBuilder.ToString();
        }
    }
}

namespace UNotepad.ToolKit
{
    using Microsoft.Win32;

    public static class FileHelper
    {
        /// <summary>
        /// The type name that Windows registers for the extension, such as "Text Document" for
        /// ".txt": the default value of the class that HKEY_CLASSES_ROOT\extension names. Null
        /// when the extension or its class is not registered.
        /// </summary>
        public static string GetFileTypeDescription(string extension)
        {
            if (string.IsNullOrEmpty(extension)) return null;

            using RegistryKey extensionKey = Registry.ClassesRoot.OpenSubKey(extension);
            string className = extensionKey?.GetValue(null) as string;

            if (string.IsNullOrEmpty(className)) return null;

            using RegistryKey classKey = Registry.ClassesRoot.OpenSubKey(className);
            return classKey?.GetValue(null) as string;
        }
    }
}

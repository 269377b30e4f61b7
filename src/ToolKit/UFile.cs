namespace UNotepad.ToolKit
{
    using System.IO;
    using System.Text;

    /// <summary>
    /// A text document as the editor holds it: its name, where it is on disk and its text.
    /// </summary>
    public class UFile
    {
        /// <summary>The file name, which the window title shows.</summary>
        public string Name { get; set; } = string.Empty;
        /// <summary>The full path on disk; empty for a new document that was never saved.</summary>
        public string Path { get; set; } = string.Empty;
        public string Content { get; set; } = string.Empty;
        /// <summary>Set by the editor once the text is changed after loading.</summary>
        public bool IsUpdated { get; set; }

        /// <summary>A new empty document with no path.</summary>
        public static UFile Create(string name)
        {
            return new UFile() { Name = name };
        }

        /// <summary>
        /// Reads the whole file in the given encoding; a byte order mark in the file takes
        /// precedence. Read errors are left to the caller.
        /// </summary>
        public static UFile Open(string path, Encoding encoding)
        {
            return new UFile()
            {
                Name = System.IO.Path.GetFileName(path),
                Path = System.IO.Path.GetFullPath(path),
                Content = File.ReadAllText(path, encoding),
            };
        }

        /// <summary>
        /// Writes the file's Content to the path in the given encoding, replacing what is there.
        /// </summary>
        public static void Save(string path, UFile file, Encoding encoding)
        {
            File.WriteAllText(path, file.Content, encoding);
        }
    }
}

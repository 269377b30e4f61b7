/*
 * Saves and reopens documents in a temporary folder; xUnit makes a new instance for each test and
 * disposes it after, so each test gets its own folder, deleted with its contents.
 */
using System;
using System.IO;
using System.Text;
using UNotepad.ToolKit;
using Xunit;

namespace UNotepad.Tests
{
    public class UFileTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("unotepad-").FullName;

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SavedDocumentOpensAgainInItsEncoding()
        {
            string path = Path.Combine(folder, "notes.txt");
            UFile file = UFile.Create("Untitled.txt");
            file.Content = "Hello, мир!\r\nSecond line";

            Assert.Equal("Untitled.txt", file.Name);
            Assert.Equal(string.Empty, file.Path);

            UFile.Save(path, file, Encoding.BigEndianUnicode);
            UFile opened = UFile.Open(path, Encoding.BigEndianUnicode);

            Assert.Equal(file.Content, opened.Content);
            Assert.Equal("notes.txt", opened.Name);
            // Open stores the full path, which matches because the temporary folder path is
            // already absolute.
            Assert.Equal(path, opened.Path);
            Assert.False(opened.IsUpdated);
        }

        [Fact]
        public void SaveReplacesTheFileAndOpenOfAMissingFileThrows()
        {
            string path = Path.Combine(folder, "notes.txt");

            UFile.Save(path, new UFile() { Content = "a longer first text" }, Encoding.UTF8);
            UFile.Save(path, new UFile() { Content = "short" }, Encoding.UTF8);

            // Reading back only the shorter text shows the second save truncated the file.
            Assert.Equal("short", UFile.Open(path, Encoding.UTF8).Content);
            Assert.Throws<FileNotFoundException>(() => UFile.Open(Path.Combine(folder, "missing.txt"), Encoding.UTF8));
        }
    }
}

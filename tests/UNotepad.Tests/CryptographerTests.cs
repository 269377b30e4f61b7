/*
 * Round trips text through Cryptographer and checks that a wrong password, a changed byte or text
 * that is not a sealed message fails.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UNotepad.ToolKit;
using Xunit;

namespace UNotepad.Tests
{
    public class CryptographerTests
    {
        private const string Text = "Secret notes: пароль 123\r\nSecond line";

        [Fact]
        public void DecryptGivesTheTextBackAlsoWithTheDialogsLineBreaks()
        {
            string encrypted = Cryptographer.Encrypt(Text, "password");

            Assert.NotEqual(Text, encrypted);
            Assert.Equal(Text, Cryptographer.Decrypt(encrypted, "password"));

            // CryptographerWindow puts a line break after every 199 characters.
            string longText = new string('x', 1000);
            StringBuilder formatted = new StringBuilder();
            string longEncrypted = Cryptographer.Encrypt(longText, "password");

            // The 1000 bytes give 1044 bytes of data and 1392 Base64 characters, so this makes
            // seven lines, the last one 198 characters long; Decrypt must skip the line breaks.
            for (int i = 0; i < longEncrypted.Length; i += 199)
            {
                formatted.AppendLine(longEncrypted.Substring(i, Math.Min(199, longEncrypted.Length - i)));
            }

            Assert.Equal(longText, Cryptographer.Decrypt(formatted.ToString(), "password"));
        }

        [Fact]
        public void DecryptThrowsOnAWrongPasswordOrDamagedText()
        {
            string encrypted = Cryptographer.Encrypt(Text, "password");
            byte[] damaged = Convert.FromBase64String(encrypted);
            // The last byte is cipher text, so flipping its low bit makes the GCM tag check fail.
            damaged[^1] ^= 1;

            Assert.ThrowsAny<CryptographicException>(() => Cryptographer.Decrypt(encrypted, "another"));
            Assert.ThrowsAny<CryptographicException>(() => Cryptographer.Decrypt(Convert.ToBase64String(damaged), "password"));
            // The spaces are skipped, and the 16 letters decode to 12 bytes, under the 44-byte
            // header, so this fails on length.
            Assert.ThrowsAny<Exception>(() => Cryptographer.Decrypt("not encrypted text", "password"));
        }
    }
}

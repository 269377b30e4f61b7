namespace UNotepad.ToolKit
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Password-based encryption of text into Base64 and back. The key is derived from the
    /// password and a random salt with PBKDF2 (SHA-256), and the text is sealed with AES-GCM. The
    /// Base64 text holds the salt, the nonce, the tag and then the cipher text.
    /// </summary>
    public static class Cryptographer
    {
        private const int SaltSize = 16;
        private const int KeySize = 32;
        private const int Iterations = 100000;

        public static string Encrypt(string text, string password)
        {
            byte[] plain = Encoding.UTF8.GetBytes(text);
            byte[] data = new byte[SaltSize + AesGcm.NonceByteSizes.MaxSize + AesGcm.TagByteSizes.MaxSize + plain.Length];
            Span<byte> salt = data.AsSpan(0, SaltSize);
            Span<byte> nonce = data.AsSpan(SaltSize, AesGcm.NonceByteSizes.MaxSize);
            Span<byte> tag = data.AsSpan(SaltSize + nonce.Length, AesGcm.TagByteSizes.MaxSize);

            RandomNumberGenerator.Fill(salt);
            RandomNumberGenerator.Fill(nonce);

            using (AesGcm aes = new AesGcm(DeriveKey(password, salt), tag.Length))
            {
                aes.Encrypt(nonce, plain, data.AsSpan(SaltSize + nonce.Length + tag.Length), tag);
            }

            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Line breaks and other white space in the text are skipped, as Base64 decoding allows.
        /// Throws a FormatException for text that is not Base64, and a CryptographicException for
        /// a wrong password or damaged data.
        /// </summary>
        public static string Decrypt(string text, string password)
        {
            byte[] data = Convert.FromBase64String(text);
            int headerSize = SaltSize + AesGcm.NonceByteSizes.MaxSize + AesGcm.TagByteSizes.MaxSize;

            if (data.Length < headerSize)
            {
                throw new CryptographicException("The encrypted text is too short.");
            }

            ReadOnlySpan<byte> salt = data.AsSpan(0, SaltSize);
            ReadOnlySpan<byte> nonce = data.AsSpan(SaltSize, AesGcm.NonceByteSizes.MaxSize);
            ReadOnlySpan<byte> tag = data.AsSpan(SaltSize + nonce.Length, AesGcm.TagByteSizes.MaxSize);
            byte[] plain = new byte[data.Length - headerSize];

            using (AesGcm aes = new AesGcm(DeriveKey(password, salt), tag.Length))
            {
                aes.Decrypt(nonce, data.AsSpan(headerSize), tag, plain);
            }

            return Encoding.UTF8.GetString(plain);
        }

        private static byte[] DeriveKey(string password, ReadOnlySpan<byte> salt)
        {
            return Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password), salt, Iterations, HashAlgorithmName.SHA256, KeySize);
        }
    }
}

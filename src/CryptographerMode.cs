namespace UNotepad
{
    /// <summary>Contains options for working modes of crypto-window.</summary>
    public enum CryptographerMode
    {
        /// <summary>For encrypting sessions.</summary>
        Encryptor,
        /// <summary>For decrypting sessions.</summary>
        Decryptor,
    };
}

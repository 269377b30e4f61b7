/*
 * Encrypts or decrypts, in place, the text of a text box supplied by the caller, using the
 * password typed in this dialog and the mode set in CryptographerMode before OK is pressed. When
 * the dialog opens, a password saved in settings is decrypted with a fixed key and filled in. On
 * OK the result replaces the text, and the password is then saved again in encrypted form, or
 * cleared, depending on the SaveCryptographerPassword setting. If the chosen operation throws, the
 * window is hidden and an error box is shown, and afterwards the password is still saved and the
 * window closed.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace UNotepad
{
    /// <summary>
    /// Interaction logic for CryptographerWindow.xaml
    /// </summary>
    public partial class CryptographerWindow : Window
    {
        /// <summary>
        /// Must be set before OK is clicked, because Encrypt and Decrypt both read and overwrite
        /// its Text.
        /// </summary>
        public TextBox TextBoxMain { get; set; }
        /// <summary>
        /// The backing field defaults to Encryptor. A value that is neither mode makes OK run
        /// nothing, but OK still saves the password and closes.
        /// </summary>
        public CryptographerMode CryptographerMode { get => this.GetCryptographerMode(); set => this.SetCryptographerMode(value); }
        private CryptographerMode _CryptographerMode = CryptographerMode.Encryptor;

        /// <summary>
        /// This fixed key is used only for the stored copy of the password, in GetPassword and
        /// SetPassword, and never for the user's text.
        /// </summary>
        private static string CryptographerDefaultKey = "<cryptographer-default-key>";

        public CryptographerWindow()
        {
            InitializeComponent();
        }

        private CryptographerMode GetCryptographerMode()
        {
            return _CryptographerMode;
        }

        private void SetCryptographerMode(CryptographerMode value)
        {
            _CryptographerMode = value;
        }

        /// <summary>
        /// Inserts a line break before every 200th character, so each line holds 199 characters.
        /// For example, 450 characters become lines of 199, 199 and 52, and empty text returns an
        /// empty string.
        /// </summary>
        private string FormatEncryptedText(string text)
        {
            StringBuilder stringBuilder = new StringBuilder();

            int counter = 0;
            int max = 200;

            for (int i = 0; i < text.Length; i++)
            {
                if (counter == max - 1)
                {
                    stringBuilder.AppendLine();
                    counter = 0;
                }

                stringBuilder.Append(text[i]);
                counter++;
            }

            return stringBuilder.ToString();
        }

        private void Encrypt()
        {
            TextBoxMain.Text = FormatEncryptedText(ToolKit.Cryptographer.Encrypt(TextBoxMain.Text, PasswordBox_Password.Password));
        }

        private void Decrypt()
        {
            // The text is passed to Decrypt as it stands, including any line breaks that
            // FormatEncryptedText added.
            TextBoxMain.Text = ToolKit.Cryptographer.Decrypt(TextBoxMain.Text, PasswordBox_Password.Password);
        }

        private void GetPassword()
        {
            try
            {
                if (Properties.Settings.Default.SaveCryptographerPassword)
                {
                    // If the stored value fails to decrypt, the catch blanks the setting without
                    // saving it. SetPassword overwrites and saves the setting once OK is pressed.
                    PasswordBox_Password.Password = ToolKit.Cryptographer.Decrypt(Properties.Settings.Default.CryptographerPassword, CryptographerDefaultKey);
                }
            }
            catch
            {
                Properties.Settings.Default.CryptographerPassword = string.Empty;
            }
        }

        private void SetPassword()
        {
            if (Properties.Settings.Default.SaveCryptographerPassword)
            {
                // The password is stored encrypted with the fixed key, which GetPassword uses to
                // read it back.
                Properties.Settings.Default.CryptographerPassword = ToolKit.Cryptographer.Encrypt(PasswordBox_Password.Password, CryptographerDefaultKey);
            }
            else
            {
                Properties.Settings.Default.CryptographerPassword = string.Empty;
            }

            Properties.Settings.Default.Save();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            GetPassword();

            // Selecting the filled-in password lets the user replace it simply by typing.
            PasswordBox_Password.SelectAll();
            PasswordBox_Password.Focus();

            base.OnSourceInitialized(e);
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // The wait cursor stays on for the whole operation and is cleared below, including
            // after the error box.
            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                if (this.CryptographerMode == CryptographerMode.Encryptor)
                {
                    Encrypt();
                }
                else if (this.CryptographerMode == CryptographerMode.Decryptor)
                {
                    Decrypt();
                }
            }
            catch (Exception)
            {
                // Hides the window first so the error box isn't shown over this dialog. The text
                // box keeps its old text because the assignment never ran.
                this.Hide();

                MessageBox.Show(Localization.Messages.CryptographerDecryptErrorMessage, this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            Mouse.OverrideCursor = null;

            // Runs after both success and failure, so the typed password is saved even when the
            // operation failed.
            SetPassword();
            Close();
        }
    }
}

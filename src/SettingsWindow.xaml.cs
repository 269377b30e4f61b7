/*
 * Edits two user settings stored in Properties.Settings.Default: automatic word selection and
 * saving the cryptographer password. The check boxes are filled from the settings when the source
 * is initialized. OK copies the check boxes back, and Default resets every setting, not only these
 * two, to its default value.
 */
using System;
using System.Windows;

using UNotepad.Localization;

namespace UNotepad
{
    public partial class SettingsWindow : Window
    {
        public SettingsWindow()
        {
            InitializeComponent();
        }

        private void ResetSettings()
        {
            Properties.Settings.Default.Reset();
        }

        private void GetSettings()
        {
            this.CheckBox_TextBox_AutoWordSelection.IsChecked = Properties.Settings.Default.AutoWordSelection;
            this.CheckBox_Cryptographer_SavePassword.IsChecked = Properties.Settings.Default.SaveCryptographerPassword;
        }

        private void SetSettings()
        {
            // A null IsChecked (indeterminate) leaves the stored value unchanged instead of
            // failing the bool cast.
            if(this.CheckBox_TextBox_AutoWordSelection.IsChecked != null)
            {
                Properties.Settings.Default.AutoWordSelection = (bool)this.CheckBox_TextBox_AutoWordSelection.IsChecked;
            }

            if(this.CheckBox_Cryptographer_SavePassword.IsChecked != null)
            {
                Properties.Settings.Default.SaveCryptographerPassword = (bool)this.CheckBox_Cryptographer_SavePassword.IsChecked;
            }
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            GetSettings();
            base.OnSourceInitialized(e);
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            SetSettings();
            // Setting DialogResult closes the window and makes ShowDialog return true, so the
            // window must be opened with ShowDialog.
            this.DialogResult = true;
        }

        private void ButtonDefault_Click(object sender, RoutedEventArgs e)
        {
            ResetSettings();
            this.DialogResult = true;
        }
    }
}

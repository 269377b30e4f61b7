/*
 * Shows the about dialog and runs an update check on request. The Update button calls Update,
 * which locks the window, shows a progress bar, awaits CheckForUpdates and then unlocks it.
 * CheckForUpdates downloads a version text, compares it with the version shown in the window, and
 * reports the result or any exception through the shared update label. While a check runs,
 * IsExitEnabled is false, so OnClosing cancels any close request.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace UNotepad
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        /// <summary>
        /// While this is false, OnClosing cancels the close. Update keeps it false for the length
        /// of a check.
        /// </summary>
        private bool IsExitEnabled { get; set; } = true;

        public AboutWindow()
        {
            InitializeComponent();
        }

        private async Task CheckForUpdates()
        {
            // Clears the previous result so an old message isn't left on screen while the new
            // check runs.
            HideUpdateMessage();

            // A network error, or a response that is not a version, is shown in red.
            try
            {
                using WebClient getVersionFromWeb = new WebClient();
                string webVersion = await getVersionFromWeb.DownloadStringTaskAsync("https://updates.example/latest/Info.txt");

                // Version requires two to four numeric parts, so any other response text makes
                // this constructor throw, and the catch below shows why.
                Version newestWebVersion = new Version(webVersion.Replace("Version: ", ""));
                // The local version is parsed from the label's text, so that text must also be a
                // valid Version or the catch reports the error.
                Version thisVersion = new Version(Run_VersionValue.Text);

                if (thisVersion >= newestWebVersion)
                {
                    ShowUpdateMessage(Localization.Messages.Update_NoUpdatesAvailable);
                }
                else
                {
                    ShowUpdateMessage(Localization.Messages.Update_UpdateAvailable + " " + newestWebVersion);
                }
            }
            catch (Exception ex)
            {
                ShowUpdateMessage(ex.Message, Brushes.Red);
            }
        }

        /// <summary>
        /// Both buttons and closing stay disabled until the await finishes. Errors inside
        /// CheckForUpdates' try block go to the label instead of being thrown, so the re-enable
        /// steps below are still reached.
        /// </summary>
        private async void Update()
        {
            IsExitEnabled = false;
            ButtonUpdate.IsEnabled = false;
            ButtonClose.IsEnabled = false;

            ProgressBar_UpdateProgress.Visibility = Visibility.Visible;

            await CheckForUpdates();

            IsExitEnabled = true;
            ButtonUpdate.IsEnabled = true;
            ButtonClose.IsEnabled = true;

            ProgressBar_UpdateProgress.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Resets the colour to black so a red error from an earlier check doesn't carry over to a
        /// normal message.
        /// </summary>
        private void ShowUpdateMessage(string message)
        {
            Label_UpdateInformation.Foreground = Brushes.Black;
            Label_UpdateInformation.Content = message;
            Label_UpdateInformation.Visibility = Visibility.Visible;
        }

        private void ShowUpdateMessage(string message, Brush color)
        {
            Label_UpdateInformation.Foreground = color;
            Label_UpdateInformation.Content = message;
            Label_UpdateInformation.Visibility = Visibility.Visible;
        }

        private void HideUpdateMessage()
        {
            Label_UpdateInformation.Foreground = Brushes.Black;
            Label_UpdateInformation.Content = null;
            Label_UpdateInformation.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Cancel is set before the base call, so the window's Closing handlers already see the
        /// cancellation.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (!IsExitEnabled)
            {
                e.Cancel = true;
            }

            base.OnClosing(e);
        }

        private void Hyperlink_Copyright_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // UseShellExecute passes the link's URI to the shell, which opens it in the default
            // handler instead of treating it as an executable path.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ButtonUpdate_Click(object sender, RoutedEventArgs e)
        {
            Update();
        }
    }
}

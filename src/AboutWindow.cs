using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Net;
using System.Windows.Threading;

namespace UNotepad
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        /// <summary>
        /// While false, OnClosing cancels every close request, including the Close button and the
        /// window frame.
        /// </summary>
        private bool IsExitEnabled { get; set; } = true;

        public AboutWindow()
        {
            InitializeComponent();
        }

        private void CheckForUpdates()
        {
            HideUpdateMessage();

            WebClient getVersionFromWeb = new WebClient();
            string webVersion = getVersionFromWeb.DownloadString("https://updates.example/latest/Info.txt");

            getVersionFromWeb.Dispose();
            
            // Version requires two to four numeric parts, so any other response text makes this
            // constructor throw.
            Version newestWebVersion = new Version(webVersion.Replace("Version: ", ""));
            Version thisVersion = new Version(Run_VersionValue.Text);

            // Only the up-to-date case shows a message; when the web version is newer, the label
            // stays hidden.
            if (thisVersion >= newestWebVersion)
            {
                ShowUpdateMessage(Localization.Messages.Update_NoUpdatesAvailable);
            }
        }

        private async void Update()
        {
            // Closing and both buttons are locked together and unlocked together, so the dialog
            // cannot be left half-disabled.
            IsExitEnabled = false;
            ButtonUpdate.IsEnabled = false;
            ButtonClose.IsEnabled = false;

            ProgressBar_UpdateProgress.Visibility = Visibility.Visible;

#pragma warning disable CS1998
            IsExitEnabled = true;
            ButtonUpdate.IsEnabled = true;
            ButtonClose.IsEnabled = true;

            ProgressBar_UpdateProgress.Visibility = Visibility.Hidden;
#pragma warning restore CS1998 
        }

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

        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancelling before calling the base keeps the close blocked for any Closing handlers
            // as well.
            if (!IsExitEnabled)
            {
                e.Cancel = true;
            }

            base.OnClosing(e);
        }

        private void Hyperlink_Copyright_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The link opens through the shell's default handler for the URI rather than
            // navigating inside this window.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ButtonUpdate_Click(object sender, RoutedEventArgs e)
        {
            CheckForUpdates();
        }
    }
}

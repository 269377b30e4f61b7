/*
 * Replaces every occurrence of the Find text in the text box given in TextBoxMain with the
 * Replacement text. GetPattern and GetRegexOptions turn the Find text and the two check boxes into
 * a literal regex pattern and options. Replace uses these to test, count and rewrite the whole
 * text, then reports the count or a no-results message through ShowInformation. The window stays
 * open after each replacement, so it can be run again.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using UNotepad.Localization;

namespace UNotepad
{
    public partial class ReplaceWindow : Window
    {
        public TextBox TextBoxMain { get; set; }

        public ReplaceWindow()
        {
            InitializeComponent();
        }

        private string ParseSelectedText(string text)
        {
            StringBuilder stringBuilder = new StringBuilder();

            // Keeps only the first line of a selection: "foo\r\nbar" yields "foo", and a selection
            // starting with a line break yields an empty string.
            for(int i = 0; i < text.Length; i++)
            {
                if(text[i] == '\n' || text[i] == '\r')
                {
                    break;
                }

                stringBuilder.Append(text[i]);
            }

            return stringBuilder.ToString();
        }

        private RegexOptions GetRegexOptions()
        {
            RegexOptions regexOptions = RegexOptions.None;

            // The check is compared with false, so an indeterminate (null) check box searches
            // case-sensitively.
            if(this.CheckBox_CaseSensitive.IsChecked == false)
            {
                regexOptions = RegexOptions.IgnoreCase;
            }

            return regexOptions;
        }

        private string GetPattern()
        {
            // Escaping makes the Find text literal, so "a.b" matches only "a.b" and not "axb".
            string pattern = Regex.Escape(this.TextBox_Original.Text);

            if(this.CheckBox_WholeWordOnly.IsChecked == true)
            {
                // \b marks a word boundary, so "cat" finds one match in "cat category".
                pattern = @"\b" + pattern + @"\b";
            }

            return pattern;
        }

        /// <summary>
        /// The count is taken before replacing because the Text assignment discards the original.
        /// The replacement goes through Regex.Replace, so tokens such as "$1" or "$$" in it are
        /// substitutions. An empty Find box finds nothing, since its pattern would match between
        /// every two characters.
        /// </summary>
        private void Replace()
        {
            if(!String.IsNullOrEmpty(this.TextBox_Original.Text) && Regex.IsMatch(this.TextBoxMain.Text, GetPattern(), GetRegexOptions()))
            {
                HideInformation();

                int count = Regex.Matches(this.TextBoxMain.Text, GetPattern(), GetRegexOptions()).Count;
                
                this.TextBoxMain.Text = Regex.Replace(this.TextBoxMain.Text, GetPattern(), this.TextBox_Replacement.Text, GetRegexOptions());

                ShowInformation(Messages.Search_Count + " " + count);

                // Owner must be set before a successful replace; this brings the main window, with
                // the changed text, back to the front.
                this.Owner.Activate();
            }
            else
            {
                ShowInformation(Messages.Search_NoResults, Brushes.Red);
            }
        }

        private void ShowInformation()
        {
            if(this.TextBlock_Information.Visibility != Visibility.Visible)
            {
                this.TextBlock_Information.Visibility = Visibility.Visible;
            }
        }

        private void ShowInformation(string message)
        {
            ShowInformation();
            // This overload always resets the colour to black, so a success message after a red
            // failure is not shown in red.
            this.TextBlock_Information.Foreground = Brushes.Black;
            this.TextBlock_Information.Text = message;
        }

        private void ShowInformation(string message, Brush color)
        {
            ShowInformation();
            this.TextBlock_Information.Text = message;
            this.TextBlock_Information.Foreground = color;
        }

        private void HideInformation()
        {
            if(this.TextBlock_Information.Visibility == Visibility.Visible)
            {
                // Text and colour are reset only when the block is visible; a collapsed block
                // keeps its old values until ShowInformation overwrites them.
                this.TextBlock_Information.Text = string.Empty;
                this.TextBlock_Information.Foreground = Brushes.Black;
                this.TextBlock_Information.Visibility = Visibility.Collapsed;
            }
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            // With a selection, its first line becomes the Find text and focus goes to
            // Replacement; otherwise the Find box gets focus with its text selected for retyping.
            if(!String.IsNullOrEmpty(this.TextBoxMain.SelectedText))
            {
                this.TextBox_Original.Text = ParseSelectedText(this.TextBoxMain.SelectedText);
                this.TextBox_Replacement.SelectAll();
                this.TextBox_Replacement.Focus();
            }
            else
            {
                this.TextBox_Original.SelectAll();
                this.TextBox_Original.Focus();
            }
            base.OnSourceInitialized(e);
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            Replace();
        }
    }
}

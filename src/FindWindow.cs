/*
 * Searches a text box owned by another window for the literal text typed in this dialog, stepping
 * forward or back through the matches with wrap-around and selecting each match in the owner's
 * text box. A MatchCollection and a current index are cached between presses. Any change to the
 * searched text, the search text or either check box sets IsTextBoxUpdated, and the next find call
 * then drops the cache and searches again. TextBoxMain must be set before the window is shown,
 * because source initialization subscribes to that box's TextChanged event and fills the search
 * field from its selection.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Media;
using System.Windows.Media;
using System.Text.RegularExpressions;

namespace UNotepad
{
    /// <summary>
    /// Interaction logic for FindWindow.xaml
    /// </summary>
    public partial class FindWindow : Window
    {
        public TextBox TextBoxMain { get; set; }

        /// <summary>
        /// Dirty flag set by any edit or option change. FindNext and FindBack read it and clear it
        /// when they rebuild Matches.
        /// </summary>
        private bool IsTextBoxUpdated { get; set; }
        private MatchCollection Matches { get; set; } = null;
        /// <summary>
        /// Null whenever Matches is null, and otherwise an index into Matches.
        /// </summary>
        private int? CurrentMatchIndex { get; set; } = null;

        public FindWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps only the first line of the selection, stopping at the first CR or LF. For example,
        /// "abc\r\ndef" yields "abc", and a selection that starts with a line break yields an empty
        /// string.
        /// </summary>
        private string ParseSelectedText(string text)
        {
            StringBuilder stringBuilder = new StringBuilder();

            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\n' || text[i] == '\r')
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

            // IsChecked is nullable, so only an explicit false turns on IgnoreCase. An
            // indeterminate box leaves the search case-sensitive.
            if (CheckBox_CaseSensitive.IsChecked == false)
            {
                regexOptions = RegexOptions.IgnoreCase;
            }

            return regexOptions;
        }

        private string GetPattern()
        {
            // Escaping makes the input match literally, so "a.b" finds only "a.b" and not "axb".
            string value = Regex.Escape(TextBox_Text.Text);

            if (CheckBox_WholeWordOnly.IsChecked == true)
            {
                // With the word boundaries added, "cat" no longer matches inside "concatenate".
                value = @"\b" + value + @"\b";
            }

            return value;
        }

        public int CountWords()
        {
            // Builds a fresh match list on every call and leaves the cached matches and index
            // untouched. An empty search text matches at every position, so the count is one more
            // than the text's length.
            return Regex.Matches(TextBoxMain.Text, GetPattern(), GetRegexOptions()).Count;
        }

        public void FindNext()
        {
            // A change since the last search makes the cached match positions stale, so the cache
            // is dropped and the search runs again.
            if (IsTextBoxUpdated)
            {
                HideInformation();

                Matches = null;
                CurrentMatchIndex = null;

                IsTextBoxUpdated = false;
            }

            if (Matches == null)
            {
                // IsMatch is checked first so that a search with no hits shows the message and
                // leaves Matches null, which lets the next press search again.
                if (Regex.IsMatch(TextBoxMain.Text, GetPattern(), GetRegexOptions()))
                {
                    Matches = Regex.Matches(TextBoxMain.Text, GetPattern(), GetRegexOptions());
                    CurrentMatchIndex = 0;

                    Update_TextBoxMainCursor();
                }
                else
                {
                    ShowInformation(Localization.Messages.Search_NoResults, Brushes.Red);
                }
            }
            else
            {
                // Wraps around. With 3 matches, index 2 goes back to 0, and any other index moves
                // up by one.
                if (CurrentMatchIndex != (Matches.Count - 1))
                {
                    CurrentMatchIndex++;

                    Update_TextBoxMainCursor();
                }
                else
                {
                    CurrentMatchIndex = 0;

                    Update_TextBoxMainCursor();
                }
            }
        }

        public void FindBack()
        {
            if (IsTextBoxUpdated)
            {
                HideInformation();

                Matches = null;
                CurrentMatchIndex = null;

                IsTextBoxUpdated = false;
            }

            if (Matches == null)
            {
                if (Regex.IsMatch(TextBoxMain.Text, GetPattern(), GetRegexOptions()))
                {
                    Matches = Regex.Matches(TextBoxMain.Text, GetPattern(), GetRegexOptions());
                    // A fresh backward search starts at the last match.
                    CurrentMatchIndex = Matches.Count - 1;

                    Update_TextBoxMainCursor();
                }
                else
                {
                    ShowInformation(Localization.Messages.Search_NoResults, Brushes.Red);
                }
            }
            else
            {
                // Wraps the other way: from index 0 the search jumps to the last match.
                if (CurrentMatchIndex != 0)
                {
                    CurrentMatchIndex--;

                    Update_TextBoxMainCursor();
                }
                else
                {
                    CurrentMatchIndex = Matches.Count - 1;

                    Update_TextBoxMainCursor();
                }
            }
        }

        /// <summary>
        /// Only makes the block visible. The overloads below set its text and colour.
        /// </summary>
        private void ShowInformation()
        {
            if (TextBlock_Information.Visibility != Visibility.Visible)
            {
                TextBlock_Information.Visibility = Visibility.Visible;
            }
        }

        private void ShowInformation(string message)
        {
            ShowInformation();

            TextBlock_Information.Foreground = Brushes.Black;
            TextBlock_Information.Text = message;
        }

        private void ShowInformation(string message, Brush color)
        {
            ShowInformation();

            TextBlock_Information.Text = message;
            TextBlock_Information.Foreground = color;
        }

        /// <summary>
        /// Called when the cache is dropped, so that an old message such as no-results disappears
        /// before the new search.
        /// </summary>
        private void HideInformation()
        {
            if (TextBlock_Information.Visibility == Visibility.Visible)
            {
                TextBlock_Information.Text = string.Empty;
                TextBlock_Information.Foreground = Brushes.Black;

                TextBlock_Information.Visibility = Visibility.Hidden;
            }
        }

        private void Update_TextBoxMainCursor()
        {
            if (CurrentMatchIndex.HasValue)
            {
                // The index and length come from the cached match, so they refer to the text as it
                // was when Matches was built.
                TextBoxMain.Select(Matches[CurrentMatchIndex.Value].Index, Matches[CurrentMatchIndex.Value].Length);
                ScrollToSelected();
                // Activates the owner window so that its text box, and the selection, are in
                // front.
                Owner.Activate();
            }
        }

        /// <summary>
        /// Centres the caret in the view. The caret's rectangle is relative to the visible area, so
        /// adding the current offsets gives its position in the content, and subtracting half the
        /// box's size places it mid-view. For example, a caret 40 px from the top, with the view
        /// scrolled to 500 in a 300 px tall box, scrolls to 540 - 150 = 390.
        /// </summary>
        private void ScrollToSelected()
        {
            var rect = TextBoxMain.GetRectFromCharacterIndex(TextBoxMain.CaretIndex);
            double verticalFinalPosition = rect.Top + TextBoxMain.VerticalOffset;
            double horizontalFinalPosition = rect.Left + TextBoxMain.HorizontalOffset;

            TextBoxMain.ScrollToVerticalOffset(verticalFinalPosition - (TextBoxMain.ActualHeight / 2));
            TextBoxMain.ScrollToHorizontalOffset(horizontalFinalPosition - (TextBoxMain.ActualWidth / 2));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.Key)
            {
                // F3 repeats the forward search while this dialog has focus.
                case Key.F3: FindNext(); break;
            }

            base.OnKeyDown(e);
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            // The handler is attached to the owner's text box here and detached in OnClosed.
            TextBoxMain.TextChanged += TextBoxMain_TextChanged;

            if (!string.IsNullOrEmpty(TextBoxMain.SelectedText))
            {
                TextBox_Text.Text = ParseSelectedText(TextBoxMain.SelectedText);
            }

            TextBox_Text.SelectAll();
            TextBox_Text.Focus();

            base.OnSourceInitialized(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Unsubscribing stops the owner's text box from keeping a reference to this closed
            // window.
            TextBoxMain.TextChanged -= TextBoxMain_TextChanged;

            base.OnClosed(e);
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ButtonNext_Click(object sender, RoutedEventArgs e)
        {
            FindNext();
        }

        private void ButtonBack_Click(object sender, RoutedEventArgs e)
        {
            FindBack();
        }

        private void ButtonCount_Click(object sender, RoutedEventArgs e)
        {
            ShowInformation(Localization.Messages.Search_Count + " " + CountWords());
        }

        /// <summary>
        /// Edits in the owner's box make the cached match positions stale.
        /// </summary>
        private void TextBoxMain_TextChanged(object sender, EventArgs e)
        {
            IsTextBoxUpdated = true;
        }

        private void TextBox_Text_TextChanged(object sender, TextChangedEventArgs e)
        {
            IsTextBoxUpdated = true;
        }

        /// <summary>
        /// Either option changes the pattern, so the next search must rebuild the cache.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            IsTextBoxUpdated = true;
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            IsTextBoxUpdated = true;
        }
    }
}

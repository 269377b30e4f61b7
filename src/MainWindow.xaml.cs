/*
 * Main editor window logic: it keeps one open UFile, shows its content in TextBoxMain, and routes
 * the WPF command bindings (new, open, save, find, replace, font, encryption, settings, help,
 * about) to private helper methods. OnSourceInitialized restores window placement, status bar,
 * wrapping and font from Properties.Settings and picks a UI language. It then opens the file named
 * on the command line or a new file. OnClosing asks about unsaved changes and writes those
 * settings back. The encoding menu items act as a radio group, and GetEncoding reads it for every
 * open and save.
 */
using System;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using Microsoft.Win32;

using UNotepad.ToolKit;
using UNotepad.Localization;
using UNotepad.Properties;

namespace UNotepad
{
    public partial class MainWindow
    {
        /// <summary>
        /// Backing field, written only by SetCurrentFile; it stays null until the first NewFile or
        /// OpenFile during startup, and CheckIsFileSaved reports that state as null.
        /// </summary>
        private UFile _CurrentFile;
        /// <summary>
        /// Every assignment goes through SetCurrentFile, so replacing the file also reloads the
        /// editor text, the information text, the undo history and the title.
        /// </summary>
        private UFile CurrentFile
        {
            get { return GetCurrentFile(); }
            set { SetCurrentFile(value); }
        }
        /// <summary>
        /// Non-null only while its window is open; the Closed handler sets it back to null. The
        /// Find and Replace CanExecute handlers require both this and ReplaceWindowMain to be null,
        /// and F3 calls into it.
        /// </summary>
        private FindWindow FindWindowMain { get; set; }
        private ReplaceWindow ReplaceWindowMain { get; set; }
        /// <summary>
        /// Kept while the help window is open so ViewHelp brings that window forward instead of
        /// opening a second one.
        /// </summary>
        private HelpWindow HelpWindowMain { get; set; }
        /// <summary>
        /// False while SetCurrentFile is loading text into the editor, so the TextChanged raised by
        /// that load does not mark the file as modified.
        /// </summary>
        private bool IsCurrentFileSetted { get; set; }

        private UFile GetCurrentFile()
        {
            return _CurrentFile;
        }

        /// <summary>
        /// The value must not be null, because its Content and Path are read directly.
        /// </summary>
        private void SetCurrentFile(UFile value)
        {
            // Cleared before the Text assignment below, because that assignment raises TextChanged
            // synchronously.
            IsCurrentFileSetted = false;

            _CurrentFile = value;

            TextBoxMain.Text = value.Content;

            // The information text shows a file type description for the path's extension; an
            // empty path or an empty description leaves it blank.
            if (!String.IsNullOrEmpty(_CurrentFile.Path))
            {
                string fileType = FileHelper.GetFileTypeDescription(Path.GetExtension(_CurrentFile.Path));

                if (!String.IsNullOrEmpty(fileType))
                {
                    TextBlock_Information.Text = fileType;
                }
                else
                {
                    TextBlock_Information.Text = String.Empty;
                }
            }
            else
            {
                TextBlock_Information.Text = String.Empty;
            }

            // Changing UndoLimit clears the TextBox undo stack, so setting 0 and then the old
            // limit leaves an empty history with the same limit; without this, Undo could bring
            // back the previous file's text.
            int undoLimit = TextBoxMain.UndoLimit;

            TextBoxMain.UndoLimit = 0;
            TextBoxMain.UndoLimit = undoLimit;

            // SetTitle reads CurrentFile, so it must run after _CurrentFile has been assigned.
            SetTitle();

            // From here on, edits raise TextChanged with the flag set and mark the file as
            // updated.
            IsCurrentFileSetted = true;
        }

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The window's ResizeMode follows the text-wrapping menu item's IsChecked through
        /// BooleanToResizeModeConverter, and it updates as soon as the item is toggled.
        /// </summary>
        private void SetWindowResizeModeBinding()
        {
            Binding bind = new Binding();

            bind.Source = MenuItemFormat_TextWrapping;
            bind.Path = new PropertyPath("IsChecked");
            bind.Converter = new BooleanToResizeModeConverter();
            bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

            BindingOperations.SetBinding(this, Window.ResizeModeProperty, bind);
        }

        /// <summary>
        /// Only an exact culture name match counts. For example, an installed "de-DE" is used if
        /// App.Languages contains "de-DE", but "de-AT" falls back to en-US even when "de-DE" is
        /// available.
        /// </summary>
        private void SetLanguage()
        {
            bool isLanguageFound = false;

            foreach (CultureInfo lang in App.Languages)
            {
                // The reset in each pass has no effect on the result, because a match breaks out
                // of the loop at once.
                isLanguageFound = false;

                if (lang.Name == CultureInfo.InstalledUICulture.Name)
                {
                    App.Language = new CultureInfo(CultureInfo.InstalledUICulture.Name);
                    isLanguageFound = true;
                    break;
                }
            }

            if (!isLanguageFound)
            {
                App.Language = new CultureInfo("en-US");
            }
        }

        private void CheckCommandLineArgs()
        {
            // Only the first argument after the executable is read. A path that does not exist
            // starts an empty new file and raises no error; a file that cannot be read shows the
            // error and starts an empty new file.
            if (Environment.GetCommandLineArgs().Length > 1)
            {
                string path = Environment.GetCommandLineArgs()[1];

                if (File.Exists(path))
                {
                    try
                    {
                        OpenFile(path);
                    }
                    catch (Exception ex)
                    {
                        // UFile.Open threw before CurrentFile was assigned, so the NewFile below
                        // finds no current file and shows no save prompt.
                        MessageBox.Show(ex.Message, "UNotepad", MessageBoxButton.OK, MessageBoxImage.Error);
                        NewFile();
                    }
                }
                else
                {
                    NewFile();
                }
            }
            else
            {
                NewFile();
            }
        }

        /// <summary>
        /// Bounds are saved only in the Normal or Minimized state. When the window is maximized,
        /// only the flag is stored, so the previously saved normal bounds remain for the next
        /// restore.
        /// </summary>
        private void GetWindowPos()
        {
            // The non-short-circuit | gives the same result as || here, because both sides are
            // plain comparisons.
            if (WindowState == WindowState.Normal | WindowState == WindowState.Minimized)
            {
                Properties.Settings.Default.WindowHeight = ActualHeight;
                Properties.Settings.Default.WindowWidth = ActualWidth;
                Properties.Settings.Default.WindowTop = Top;
                Properties.Settings.Default.WindowLeft = Left;
                Properties.Settings.Default.WindowIsMaximized = false;
            }
            else if (WindowState == WindowState.Maximized)
            {
                Properties.Settings.Default.WindowIsMaximized = true;
            }
        }

        /// <summary>
        /// Each stored value is applied only when it has one, so a first run with empty settings
        /// keeps the sizes from the markup. Maximized is set after the bounds, so restoring the
        /// window later returns it to the saved size.
        /// </summary>
        private void SetWindowPos()
        {
            double? height = Properties.Settings.Default.WindowHeight;
            double? width = Properties.Settings.Default.WindowWidth;
            double? top = Properties.Settings.Default.WindowTop;
            double? left = Properties.Settings.Default.WindowLeft;
            bool isMaximized = Properties.Settings.Default.WindowIsMaximized;

            if (height.HasValue)
            {
                Height = height.Value;
            }

            if (width.HasValue)
            {
                Width = width.Value;
            }

            if (top.HasValue)
            {
                Top = top.Value;
            }

            if (left.HasValue)
            {
                Left = left.Value;
            }

            if (isMaximized)
            {
                WindowState = WindowState.Maximized;
            }
        }

        /// <summary>
        /// The family is stored by name and the weight and style as integer codes. SetFont turns
        /// those codes back through GetFontWeight and GetFontStyle.
        /// </summary>
        private void GetFont()
        {
            Properties.Settings.Default.FontFamily = TextBoxMain.FontFamily.ToString();
            Properties.Settings.Default.FontSize = TextBoxMain.FontSize;
            Properties.Settings.Default.FontWeight = GetCurrentFontWeight();
            Properties.Settings.Default.FontStyle = GetCurrentFontStyle();
        }

        private void SetFont()
        {
            string font = Properties.Settings.Default.FontFamily;
            double? size = Properties.Settings.Default.FontSize;
            int? weight = Properties.Settings.Default.FontWeight;
            int? style = Properties.Settings.Default.FontStyle;

            // The stored name must exactly equal the Source of an installed family, or the editor
            // falls back to Segoe UI.
            bool isFontExists = Fonts.SystemFontFamilies.Where(delegate(FontFamily f)
            {
                return f.Source == font;
            }).Any();

            if (!String.IsNullOrEmpty(font) && isFontExists)
            {
                try
                {
                    TextBoxMain.FontFamily = new FontFamily(font);
                }
                catch (Exception)
                {
                    TextBoxMain.FontFamily = new FontFamily("Segoe UI");
                }
            }
            else
            {
                TextBoxMain.FontFamily = new FontFamily("Segoe UI");
            }

            if (size.HasValue)
            {
                // Sizes from 6 to 200 inclusive are accepted; 5 or 201 leaves the current size
                // unchanged.
                if (!(size < 6 | size > 200))
                {
                    TextBoxMain.FontSize = size.Value;
                }
            }

            if (weight.HasValue)
            {
                // The accepted ranges 0 to 12 and 0 to 2 match the code tables in GetFontWeight
                // and GetFontStyle; other values keep the current weight or style.
                if (!(weight < 0 | weight > 12))
                {
                    TextBoxMain.FontWeight = GetFontWeight(weight.Value);
                }
            }

            if (style.HasValue)
            {
                if (!(style < 0 | style > 2))
                {
                    TextBoxMain.FontStyle = GetFontStyle(style.Value);
                }
            }
        }

        /// <summary>
        /// The weights are checked in a fixed order and the first equal one wins. Some FontWeights
        /// names share a value: UltraLight and ExtraLight are both 200, ExtraBold and UltraBold are
        /// both 800, ExtraBlack and UltraBlack are both 950. So weight 800 returns 8, and both 8
        /// and 9 load back as weight 800.
        /// </summary>
        private int GetCurrentFontWeight()
        {
            if (TextBoxMain.FontWeight == FontWeights.Thin)
            {
                return 0;
            }
            else if (TextBoxMain.FontWeight == FontWeights.UltraLight)
            {
                return 1;
            }
            else if (TextBoxMain.FontWeight == FontWeights.ExtraLight)
            {
                return 2;
            }
            else if (TextBoxMain.FontWeight == FontWeights.Light)
            {
                return 3;
            }
            else if (TextBoxMain.FontWeight == FontWeights.Normal)
            {
                return 4;
            }
            else if (TextBoxMain.FontWeight == FontWeights.Medium)
            {
                return 5;
            }
            else if (TextBoxMain.FontWeight == FontWeights.SemiBold)
            {
                return 6;
            }
            else if (TextBoxMain.FontWeight == FontWeights.Bold)
            {
                return 7;
            }
            else if (TextBoxMain.FontWeight == FontWeights.ExtraBold)
            {
                return 8;
            }
            else if (TextBoxMain.FontWeight == FontWeights.UltraBold)
            {
                return 9;
            }
            else if (TextBoxMain.FontWeight == FontWeights.Black)
            {
                return 10;
            }
            else if (TextBoxMain.FontWeight == FontWeights.ExtraBlack)
            {
                return 11;
            }
            else if (TextBoxMain.FontWeight == FontWeights.UltraBlack)
            {
                return 12;
            }
            else
            {
                // Any weight not in the list, for example a numeric 450, is saved as 4 (Normal).
                return 4;
            }
        }

        /// <summary>
        /// The style is matched by its lowercased text, and the codes are 0 italic, 1 normal and 2
        /// oblique. Any other text is saved as 1.
        /// </summary>
        private int GetCurrentFontStyle()
        {
            switch (TextBoxMain.FontStyle.ToString().ToLower())
            {
                case "italic":
                    return 0;

                case "normal":
                    return 1;

                case "oblique":
                    return 2;

                default:
                    return 1;
            }
        }

        /// <summary>
        /// Inverse of GetCurrentFontWeight. SetFont already rejects codes outside 0 to 12, so the
        /// default case only covers direct callers.
        /// </summary>
        private FontWeight GetFontWeight(int value)
        {
            switch (value)
            {
                case 0:
                    return FontWeights.Thin;

                case 1:
                    return FontWeights.UltraLight;

                case 2:
                    return FontWeights.ExtraLight;

                case 3:
                    return FontWeights.Light;

                case 4:
                    return FontWeights.Normal;

                case 5:
                    return FontWeights.Medium;

                case 6:
                    return FontWeights.SemiBold;

                case 7:
                    return FontWeights.Bold;

                case 8:
                    return FontWeights.ExtraBold;

                case 9:
                    return FontWeights.UltraBold;

                case 10:
                    return FontWeights.Black;

                case 11:
                    return FontWeights.ExtraBlack;

                case 12:
                    return FontWeights.UltraBlack;

                default:
                    return FontWeights.Normal;
            }
        }

        private FontStyle GetFontStyle(int value)
        {
            switch (value)
            {
                case 0:
                    return FontStyles.Italic;

                case 1:
                    return FontStyles.Normal;

                case 2:
                    return FontStyles.Oblique;

                default:
                    return FontStyles.Normal;
            }
        }

        /// <summary>
        /// Read from settings at startup and again after the Settings dialog is confirmed.
        /// </summary>
        private void SetAutoWordSelection()
        {
            TextBoxMain.AutoWordSelection = Properties.Settings.Default.AutoWordSelection;
        }

        /// <summary>
        /// The Get* and Set* pairs for wrapping and status bar are symmetric: OnClosing calls the
        /// getters, and startup calls the setters.
        /// </summary>
        private void GetTextWrapping()
        {
            Properties.Settings.Default.IsTextWrappingEnable = MenuItemFormat_TextWrapping.IsChecked;
        }

        private void SetTextWrapping()
        {
            MenuItemFormat_TextWrapping.IsChecked = Properties.Settings.Default.IsTextWrappingEnable;
        }

        private void GetStatusBar()
        {
            Properties.Settings.Default.IsStatusBarEnabled = MenuItemView_StatusBar.IsChecked;
        }

        private void SetStatusBar()
        {
            MenuItemView_StatusBar.IsChecked = Properties.Settings.Default.IsStatusBarEnabled;
        }

        /// <summary>
        /// A name counts as a text file when it contains, ignoring case, at least one character
        /// followed by ".txt" at a word boundary. "Notes.TXT" gives the title "Notes — UNotepad".
        /// "a.txt.bak" also matches, and GetFileNameWithoutExtension turns it into "a.txt".
        /// "readme.md" keeps its full name.
        /// </summary>
        private void SetTitle()
        {
            if (CurrentFile != null)
            {
                bool isTxt = Regex.IsMatch(CurrentFile.Name, @"\b.+?" + Regex.Escape(".txt") + @"\b", RegexOptions.IgnoreCase);

                if (isTxt)
                {
                    Title = Path.GetFileNameWithoutExtension(CurrentFile.Name) + " — UNotepad";
                }
                else
                {
                    Title = CurrentFile.Name + " — UNotepad";
                }
            }
            else
            {
                Title = "UNotepad";
            }
        }

        private async Task UpdateStatusBar()
        {
            int line = TextBoxMain.GetLineIndexFromCharacterIndex(TextBoxMain.CaretIndex);
            int col = TextBoxMain.CaretIndex - TextBoxMain.GetCharacterIndexFromLineIndex(line);

            Run_TextBoxMain_Line.Text = (line + 1).ToString();
            Run_TextBoxMain_Column.Text = (col + 1).ToString();
        }

        /// <summary>
        /// Reapplied after the Settings dialog is confirmed, so the font and the word-selection
        /// behaviour follow the stored values.
        /// </summary>
        private void InitializeSettings()
        {
            SetFont();
            SetAutoWordSelection();
        }

        /// <summary>
        /// Three results: null when no file is open yet, true when the caller may go ahead
        /// (unchanged, answered No, or saved), and false when the user cancelled or the save did
        /// not complete. Callers test "== false", so null lets them go ahead.
        /// </summary>
        private bool? CheckIsFileSaved()
        {
            if (CurrentFile != null)
            {
                if (CurrentFile.IsUpdated)
                {
                    switch (MessageBox.Show(Messages.SaveFileQuestion, "UNotepad", MessageBoxButton.YesNoCancel, MessageBoxImage.Question))
                    {
                        case MessageBoxResult.Cancel:
                            return false;

                        case MessageBoxResult.Yes:
                            // SaveFile may open the Save As dialog; cancelling it or a failed
                            // write returns false and stops the caller's action.
                            return SaveFile();

                        // Answering No lets the caller go ahead and discards the edits.
                        default:
                            return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return null;
            }
        }

        private void NewFile()
        {
            if (CheckIsFileSaved() == false) return;

            // No file exists yet on the first call from startup, so no prompt is shown there.
            CurrentFile = UFile.Create(Variables.UnNamedFile);
        }

        /// <summary>
        /// This overload neither prompts nor catches. Callers handle the unsaved-changes check and
        /// any exception, and an exception leaves CurrentFile unchanged.
        /// </summary>
        private void OpenFile(string path)
        {
            CurrentFile = UFile.Open(path, GetEncoding());
        }

        private void OpenFile()
        {
            // A cancelled prompt or a failed save keeps the current file and its edits.
            if (CheckIsFileSaved() == false) return;

            OpenFileDialog openFileDialog = new OpenFileDialog();

            // The filter's first entry lists *.txt and the second lists all files, with display
            // labels taken from Variables.
            openFileDialog.Filter = String.Format("{0}|*.txt|{1}|*.*", Variables.TextFilesFormat, Variables.AllFilesFormat);

            if (openFileDialog.ShowDialog(this) == true)
            {
                // The wait cursor covers the read. It is cleared after the catch block, so an
                // error message is shown while it is still set.
                Mouse.OverrideCursor = Cursors.Wait;

                try
                {
                    CurrentFile = UFile.Open(openFileDialog.FileName, GetEncoding());
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "UNotepad", MessageBoxButton.OK, MessageBoxImage.Error);
                }

                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// The editor text is copied into the file object first. An existing path is overwritten. A
        /// path that does not exist on disk (an unnamed file, or one deleted since opening) goes to
        /// Save As instead.
        /// </summary>
        private bool SaveFile()
        {
            if (CurrentFile != null)
            {
                CurrentFile.Content = TextBoxMain.Text;

                if (File.Exists(CurrentFile.Path))
                {
                    // A failed write shows the error and returns false, so a pending close, new or
                    // open is stopped and the text stays in the editor.
                    try
                    {
                        UFile.Save(CurrentFile.Path, CurrentFile, GetEncoding());
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "UNotepad", MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }

                    // Reading the file back through CurrentFile reloads the editor text, clears
                    // the undo history and refreshes the title from what was actually written.
                    CurrentFile = UFile.Open(CurrentFile.Path, GetEncoding());

                    return true;
                }
                else
                {
                    return SaveFileAs();
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The dialog suggests the current name without its extension. Cancelling it returns false,
        /// although Content already holds the editor text.
        /// </summary>
        private bool SaveFileAs()
        {
            if (CurrentFile != null)
            {
                CurrentFile.Content = TextBoxMain.Text;

                SaveFileDialog saveFileDialog = new SaveFileDialog();

                saveFileDialog.Filter = String.Format("{0}|*.txt|{1}|*.*", Variables.TextFilesFormat, Variables.AllFilesFormat);

                saveFileDialog.FileName = Path.GetFileNameWithoutExtension(CurrentFile.Name);

                if (saveFileDialog.ShowDialog(this) == true)
                {
                    Mouse.OverrideCursor = Cursors.Wait;

                    try
                    {
                        UFile.Save(saveFileDialog.FileName, CurrentFile, GetEncoding());
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "UNotepad", MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }
                    finally
                    {
                        // The wait cursor is cleared in finally, so it is reset both after a
                        // successful write and before the early return on an error.
                        Mouse.OverrideCursor = null;
                    }

                    // The saved path becomes the current file, so later plain saves go to it.
                    CurrentFile = UFile.Open(saveFileDialog.FileName, GetEncoding());
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the first checked item in a fixed order. The Checked and Unchecked handlers keep
        /// exactly one item checked, so the final fallback is only reached if none is checked.
        /// </summary>
        private Encoding GetEncoding()
        {
            if (MenuItemFormat_Encoding_Default.IsChecked)
            {
                return Encoding.Default;
            }
            else if (MenuItemFormat_Encoding_ASCII.IsChecked)
            {
                return Encoding.ASCII;
            }
            else if (MenuItemFormat_Encoding_BigEndianUnicode.IsChecked)
            {
                return Encoding.BigEndianUnicode;
            }
            else if (MenuItemFormat_Encoding_Unicode.IsChecked)
            {
                return Encoding.Unicode;
            }
            else if (MenuItemFormat_Encoding_UTF32.IsChecked)
            {
                return Encoding.UTF32;
            }
            else if (MenuItemFormat_Encoding_UTF8.IsChecked)
            {
                return Encoding.UTF8;
            }
            else if (MenuItemFormat_Encoding_UTF7.IsChecked)
            {
                return Encoding.UTF7;
            }

            return Encoding.Default;
        }

        /// <summary>
        /// The find window is modeless and owned by this window, and it works directly on
        /// TextBoxMain. Its Closed handler releases the field so Find and Replace can be enabled
        /// again.
        /// </summary>
        private void Find()
        {
            FindWindowMain = new FindWindow();
            FindWindowMain.Owner = this;
            FindWindowMain.TextBoxMain = TextBoxMain;

            FindWindowMain.Closed += FindWindowMain_Closed;
            FindWindowMain.Show();
        }

        private void Replace()
        {
            ReplaceWindowMain = new ReplaceWindow();
            ReplaceWindowMain.Owner = this;
            ReplaceWindowMain.TextBoxMain = TextBoxMain;

            ReplaceWindowMain.Closed += ReplaceWindowMain_Closed;
            ReplaceWindowMain.Show();
        }

        /// <summary>
        /// The font window is modal and changes TextBoxMain directly. The chosen font reaches
        /// settings only through GetFont when the main window closes.
        /// </summary>
        private void FontDialog()
        {
            FontWindow fontWindow = new FontWindow();
            fontWindow.Owner = this;
            fontWindow.TextBoxMain = TextBoxMain;

            fontWindow.ShowDialog();
        }

        /// <summary>
        /// Encrypt and Decrypt open the same modal window, differing only in CryptographerMode, and
        /// it works on TextBoxMain.
        /// </summary>
        private void Encrypt()
        {
            CryptographerWindow cryptographerWindow = new CryptographerWindow();
            cryptographerWindow.Owner = this;
            cryptographerWindow.TextBoxMain = TextBoxMain;
            cryptographerWindow.CryptographerMode = CryptographerMode.Encryptor;

            cryptographerWindow.ShowDialog();
        }

        private void Decrypt()
        {
            CryptographerWindow cryptographerWindow = new CryptographerWindow();
            cryptographerWindow.Owner = this;
            cryptographerWindow.TextBoxMain = TextBoxMain;
            cryptographerWindow.CryptographerMode = CryptographerMode.Decryptor;

            cryptographerWindow.ShowDialog();
        }

        private void Settings()
        {
            SettingsWindow settingsWindow = new SettingsWindow();
            settingsWindow.Owner = this;

            // Settings are reapplied only when the dialog returns true; closing it any other way
            // changes nothing here.
            if (settingsWindow.ShowDialog() == true)
            {
                InitializeSettings();
            }
        }

        /// <summary>
        /// The help window has no Owner, so it minimizes independently. A minimized one is restored
        /// before it is activated.
        /// </summary>
        private void ViewHelp()
        {
            if (HelpWindowMain == null)
            {
                HelpWindowMain = new HelpWindow();

                HelpWindowMain.Closed += HelpWindowMain_Closed;
                HelpWindowMain.Show();
            }
            else
            {
                if (HelpWindowMain.WindowState == WindowState.Minimized) SystemCommands.RestoreWindow(HelpWindowMain);
                HelpWindowMain.Activate();
            }
        }

        private void About()
        {
            AboutWindow aboutWindow = new AboutWindow();
            aboutWindow.Owner = this;

            aboutWindow.ShowDialog();
        }

        /// <summary>
        /// F3 repeats the search only while a find window is open. The key is not marked handled,
        /// so base processing still runs.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.F3:
                    if (FindWindowMain != null) FindWindowMain.FindNext();
                    break;
            }

            base.OnKeyDown(e);
        }

        #region Event handlers

        /// <summary>
        /// Placement, binding and language are set before anything is shown. The file is loaded
        /// after the font is applied, and focus comes last so the caret starts in the editor.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            SetWindowResizeModeBinding();
            SetWindowPos();
            App.SetOSTheme();
            SetLanguage();

            SetStatusBar();
            SetTextWrapping();

            InitializeSettings();

            App.CompleteWindowLoad();

            CheckCommandLineArgs();

            TextBoxMain.Focus();

            base.OnSourceInitialized(e);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Closing is cancelled when the user cancels the prompt or the save fails. Settings
            // are written only when the window really closes; the Exit command reaches this
            // through Close.
            if (CheckIsFileSaved() == false)
            {
                e.Cancel = true;
                return;
            }

            GetWindowPos();
            GetFont();
            GetTextWrapping();
            GetStatusBar();

            Properties.Settings.Default.Save();

            base.OnClosing(e);
        }

        private void CB_ApplicationCommands_New_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            NewFile();
        }

        private void CB_ApplicationCommands_New_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CB_ApplicationCommands_Open_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFile();
        }

        private void CB_ApplicationCommands_Open_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CB_ApplicationCommands_Save_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            SaveFile();
        }

        private void CB_ApplicationCommands_Save_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CB_ApplicationCommands_SaveAs_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            SaveFileAs();
        }

        private void CB_ApplicationCommands_SaveAs_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CB_GeneralCommands_Exit_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void CB_GeneralCommands_Exit_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CB_ApplicationCommands_Delete_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Replacing the selection with an empty string removes it as one undoable edit;
            // CanExecute below allows this only when something is selected.
            TextBoxMain.SelectedText = String.Empty;
        }

        private void CB_ApplicationCommands_Delete_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (!String.IsNullOrEmpty(TextBoxMain.SelectedText))
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void CB_ApplicationCommands_Find_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Find();
        }

        private void CB_ApplicationCommands_Find_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Find and Replace need non-empty text and neither window open, so at most one of the
            // two windows is opened through these commands.
            if ((!String.IsNullOrEmpty(TextBoxMain.Text)) && (FindWindowMain == null) && (ReplaceWindowMain == null))
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void CB_ApplicationCommands_Replace_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Replace();
        }

        private void CB_ApplicationCommands_Replace_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if ((!String.IsNullOrEmpty(TextBoxMain.Text)) && (FindWindowMain == null) && (ReplaceWindowMain == null))
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void CB_GeneralCommands_Font_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            FontDialog();
        }

        private void CB_GeneralCommands_Font_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CB_CryptographerCommands_Encrypt_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Encrypt();
        }

        private void CB_CryptographerCommands_Encrypt_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CB_CryptographerCommands_Decrypt_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Decrypt();
        }

        private void CB_CryptographerCommands_Decrypt_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CB_GeneralCommands_Settings_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Settings();
        }

        private void CB_GeneralCommands_Settings_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void MenuItemView_StatusBar_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // When the status bar item is disabled it is also unchecked, so a disabled status bar
            // is saved as off.
            if ((bool)e.NewValue == false)
            {
                MenuItemView_StatusBar.IsChecked = false;
            }
        }

        private void CB_GeneralCommands_ViewHelp_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ViewHelp();
        }

        private void CB_GeneralCommands_ViewHelp_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CB_GeneralCommands_About_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            About();
        }

        private void CB_GeneralCommands_About_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void TextBoxMain_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // The status bar is updated only when wrapping is off. The call is not awaited, which
            // works because the method completes synchronously.
            if (TextBoxMain.TextWrapping == TextWrapping.NoWrap)
            {
                UpdateStatusBar();
            }
        }

        #region Window events

        private void FindWindowMain_Closed(object sender, EventArgs e)
        {
            // Clearing the field re-enables Find and Replace and makes F3 do nothing.
            FindWindowMain = null;
        }

        private void ReplaceWindowMain_Closed(object sender, EventArgs e)
        {
            ReplaceWindowMain = null;
        }

        private void HelpWindowMain_Closed(object sender, EventArgs e)
        {
            HelpWindowMain = null;
        }

        #endregion

        #region Encoding specific events

        /// <summary>
        /// Checked bubbles up from the encoding items, so checking one unchecks the others and
        /// exactly one stays checked. It also runs while InitializeComponent checks Default, before
        /// the later items exist, so only the items already in the menu are touched.
        /// </summary>
        private void MenuItemFormat_Encoding_Checked(object sender, RoutedEventArgs e)
        {
            foreach (MenuItem item in MenuItemFormat_Encoding.Items)
            {
                // Unchecking the other items raises Unchecked for each one. The newly checked item
                // is still checked at that point, so the Unchecked handler finds a checked item
                // and re-checks nothing. For example, with Default checked, clicking UTF8 leaves
                // only UTF8 checked.
                if (item != e.OriginalSource) item.IsChecked = false;
            }
        }

        /// <summary>
        /// This stops the last checked encoding item from being unchecked, by re-checking whichever
        /// item raised the event.
        /// </summary>
        private void MenuItemFormat_Encoding_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!MenuItemFormat_Encoding_Default.IsChecked &&
                !MenuItemFormat_Encoding_ASCII.IsChecked &&
                !MenuItemFormat_Encoding_BigEndianUnicode.IsChecked &&
                !MenuItemFormat_Encoding_Unicode.IsChecked &&
                !MenuItemFormat_Encoding_UTF32.IsChecked &&
                !MenuItemFormat_Encoding_UTF8.IsChecked &&
                !MenuItemFormat_Encoding_UTF7.IsChecked)
            {
                ((MenuItem)e.OriginalSource).IsChecked = true;
            }
        }

        #endregion

        #region TextBoxMain events

        private void TextBoxMain_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] paths = (string[])e.Data.GetData(DataFormats.FileDrop);

                // Only the first dropped file is opened, after the unsaved-changes prompt. As with
                // the Open dialog, an error is shown and the current file stays.
                if (paths.Length > 0)
                {
                    // The prompt runs only when a file was actually dropped, and cancelling it
                    // leaves the current file open.
                    if (CheckIsFileSaved() == false) return;

                    try
                    {
                        OpenFile(paths[0]);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "UNotepad", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }

        private void TextBoxMain_PreviewDragOver(object sender, DragEventArgs e)
        {
            // A file drag is shown as a copy and marked handled so the TextBox does not refuse it.
            // A text drag returns without marking it handled, so the TextBox's own text drop still
            // runs. Any other data is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = DragDropEffects.Copy;
            }
            else if (e.Data.GetDataPresent(DataFormats.Text))
            {
                return;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }

            e.Handled = true;
        }

        private void TextBoxMain_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Edits mark the file as updated only after SetCurrentFile has finished. Nothing here
            // sets IsUpdated back to false; a save or an open replaces CurrentFile instead.
            if (CurrentFile != null && IsCurrentFileSetted)
            {
                CurrentFile.IsUpdated = true;
            }
        }

        #endregion

        #endregion
    }
}

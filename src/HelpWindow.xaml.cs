/*
 * Shows the help window; it has no logic beyond loading its markup.
 */
using System.Windows;

using UNotepad.Localization;

namespace UNotepad
{
    public partial class HelpWindow : Window
    {
        public HelpWindow()
        {
            InitializeComponent();
        }
    }
}

/*
 * Declares the general routed UI commands for exit, font, settings, help and about. None of them
 * defines an input gesture here, unlike the cryptographer commands, so any key shortcut for these
 * needs its own key binding.
 */
namespace UNotepad.Commands
{
    using System.Windows.Input;
    public static class GeneralCommands
    {
        /// <summary>
        /// Built with positional arguments in the same text, name, owner order that the commands
        /// below pass by name.
        /// </summary>
        public static readonly RoutedUICommand Exit = new RoutedUICommand(
            "Exit",
            "Exit",
            typeof(GeneralCommands));
        public static readonly RoutedUICommand Font = new RoutedUICommand(
            text: "Font",
            name: "Font",
            ownerType: typeof(GeneralCommands)
            );
        public static readonly RoutedUICommand Settings = new RoutedUICommand(
            text: "Settings",
            name: "Settings",
            ownerType: typeof(GeneralCommands)
            );
        public static readonly RoutedUICommand ViewHelp = new RoutedUICommand(
            text: "View Help",
            name: "ViewHelp",
            ownerType: typeof(GeneralCommands)
            );
        public static readonly RoutedUICommand About = new RoutedUICommand(
            text: "About",
            name: "About",
            ownerType: typeof(GeneralCommands)
            );
    }
}

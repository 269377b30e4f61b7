/*
 * Defines the Encrypt and Decrypt routed UI commands, each carrying its own Ctrl key gesture that
 * invokes it wherever a command binding handles it.
 */
namespace UNotepad.Commands
{
    using System.Windows.Input;
    public static class CryptographerCommands
    {
        public static readonly RoutedUICommand Encrypt = new RoutedUICommand(
            text: "Encrypt",
            name: "Encrypt",
            ownerType: typeof(CryptographerCommands),
            inputGestures: new InputGestureCollection() { new KeyGesture(Key.E, ModifierKeys.Control) }
            );
        /// <summary>
        /// Uses Ctrl+D, so it does not clash with Ctrl+E on Encrypt.
        /// </summary>
        public static readonly RoutedUICommand Decrypt = new RoutedUICommand(
            text: "Decrypt",
            name: "Decrypt",
            ownerType: typeof(CryptographerCommands),
            inputGestures: new InputGestureCollection() { new KeyGesture(Key.D, ModifierKeys.Control) }
            );
    }
}

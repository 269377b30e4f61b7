namespace UNotepad.ToolKit
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Maps the Word Wrap check state to the window's ResizeMode. With wrapping on, the status bar
    /// is forced off, so the window resizes without a grip; with it off, the grip stands in the
    /// status bar's corner.
    /// </summary>
    public class BooleanToResizeModeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is true ? ResizeMode.CanResize : ResizeMode.CanResizeWithGrip;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is ResizeMode.CanResize;
        }
    }
}

namespace UNotepad.ToolKit
{
    /// <summary>
    /// Contains options for system theme colors.
    /// </summary>
    public enum SysTheme
    {
        /// <summary>
        /// Underlying values run 0 to 6 in this order, so reordering renumbers them.
        /// </summary>
        Classic, Aero, AeroLite, Aero2, Luna, Royale, Zune
    };
}

namespace UNotepad.ToolKit
{
    using System.Runtime.InteropServices;

    /// <summary> The MARGINS structure contains the widths of the borders of a rectangle. </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MARGINS
    {
        /// <summary>
        /// Field order and int width give a 16-byte sequential native layout, so do not reorder or
        /// retype the fields.
        /// </summary>
        public int cxLeftWidth;      // width of left border that retains its size
        public int cxRightWidth;     // width of right border that retains its size
        public int cyTopHeight;      // height of top border that retains its size
        public int cyBottomHeight;   // height of bottom border that retains its size
    }
}

namespace GalnoRas.Editor.HtmlCss.Css.DataTypes
{
    /// <summary>
    /// Identifies the possible corners of an element box.
    /// </summary>
    internal enum Corner : byte
    {
        /// <summary>
        /// Top-left corner of a box.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Top-right corner of a box.
        /// </summary>
        TopRight,

        /// <summary>
        /// Bottom-right corner of a box.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Bottom-left corner of a box.
        /// </summary>
        BottomLeft
    }
}

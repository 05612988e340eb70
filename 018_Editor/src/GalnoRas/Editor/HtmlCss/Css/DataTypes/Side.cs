namespace GalnoRas.Editor.HtmlCss.Css.DataTypes
{
    /// <summary>
    /// Identifies the possible sides of an element box.
    /// </summary>
    internal enum Side : byte
    {
        /// <summary>
        /// Top side of a box.
        /// </summary>
        Top,

        /// <summary>
        /// Right side of a box.
        /// </summary>
        Right,

        /// <summary>
        /// Bottom side of a box.
        /// </summary>
        Bottom,

        /// <summary>
        /// Left side of a box.
        /// </summary>
        Left
    }
}

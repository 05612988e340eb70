namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Text direction enumeration.
    /// </summary>
    public enum TextDirection
    {
        /// <summary>
        /// Left-to-right text
        /// </summary>
        LeftToRight,

        /// <summary>
        /// Right-to-left text
        /// </summary>
        RightToLeft,

        /// <summary>
        /// Auto-detect
        /// </summary>
        Auto
    }
}

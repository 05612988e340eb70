namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Defines markdown table horizontal content alignment
    /// </summary>
    // ReSharper disable once InconsistentNaming
    internal enum MarkdownTableContentAlignment
    {
        /// <summary>
        /// Auto
        /// </summary>
        Auto,

        /// <summary>
        /// Left
        /// </summary>
        Left,

        /// <summary>
        /// Center
        /// </summary>
        Center,

        /// <summary>
        /// Right
        /// </summary>
        Right
    }
}

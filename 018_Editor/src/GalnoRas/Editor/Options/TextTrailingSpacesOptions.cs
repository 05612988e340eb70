namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Text trailing spaces processing options.
    /// </summary>
    public enum TextTrailingSpacesOptions
    {
        /// <summary>
        /// Trims all trailing spaces.
        /// </summary>
        Trim,

        /// <summary>
        /// Preserves all trailing spaces.
        /// </summary>
        Preserve
    }
}

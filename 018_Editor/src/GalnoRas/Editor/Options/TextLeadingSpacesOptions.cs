namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Text leading spaces processing options.
    /// </summary>
    public enum TextLeadingSpacesOptions
    {
        /// <summary>
        /// Converts leading spaces to indents.
        /// </summary>
        ConvertToIndent,

        /// <summary>
        /// Preserves all leading spaces.
        /// </summary>
        Preserve,

        /// <summary>
        /// Trims all leading spaces.
        /// </summary>
        Trim
    }
}

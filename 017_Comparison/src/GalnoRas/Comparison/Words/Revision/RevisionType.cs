namespace GalnoRas.Comparison.Words.Revision
{
    /// <summary>
    /// Revision type.
    /// </summary>
    public enum RevisionType
    {
        /// <summary>
        /// Insert operation
        /// </summary>
        Insertion,

        /// <summary>
        /// Delete operation
        /// </summary>
        Deletion,

        /// <summary>
        /// Format Change operation
        /// </summary>
        FormatChange,

        /// <summary>
        /// Style Definition Change operation
        /// </summary>
        StyleDefinitionChange,

        /// <summary>
        /// Moving operation
        /// </summary>
        Moving,
    }
}

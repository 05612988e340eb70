using System;

namespace GalnoRas.Comparison.Options
{
    /// <summary>
    /// Change types enumeration
    /// </summary>
    public enum ChangeType
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// Modified
        /// </summary>
        Modified,
        /// <summary>
        /// Inserted
        /// </summary>
        Inserted,
        /// <summary>
        /// Deleted
        /// </summary>
        Deleted,
        /// <summary>
        /// Added
        /// </summary>
        Added,
        /// <summary>
        /// Not modified
        /// </summary>
        NotModified,
        /// <summary>
        /// Styel changed.
        /// </summary>
        StyleChanged,
        /// <summary>
        /// Resized element
        /// </summary>
        Resized,
        /// <summary>
        /// Moved element
        /// </summary>
        Moved,
        /// <summary>
        /// Moved and resized element
        /// </summary>
        MovedAndResized,
        /// <summary>
        /// Shifted and resized element
        /// </summary>
        ShiftedAndResized,
    }
}

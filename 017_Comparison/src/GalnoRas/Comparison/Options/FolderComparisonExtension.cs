using System;

namespace GalnoRas.Comparison.Options
{
    /// <summary>
    /// Folder comparison extension enumeration
    /// </summary>
    public enum FolderComparisonExtension
    {
        /// <summary>
        /// HTML
        /// </summary>
        HTML,
        /// <summary>
        /// TXT
        /// </summary>
        TXT
    }
}

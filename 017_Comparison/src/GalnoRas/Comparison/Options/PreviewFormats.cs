using System;

namespace GalnoRas.Comparison.Options
{
    /// <summary>
    /// Available preview formats
    /// </summary>
    public enum PreviewFormats : int
    {
        /// <summary>
        /// Portable Network Graphics format.
        /// </summary>
        PNG,

        /// <summary>
        /// Joint Photographic Experts Group format.
        /// </summary>
        JPEG,

        /// <summary>
        /// Device Independent Bitmap Image format.
        /// </summary>
        BMP
    }
}

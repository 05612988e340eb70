using GalnoRas.Merger.Domain.Common;

namespace GalnoRas.Merger.Domain.Options
{
	/// <summary>
	/// Represents page image mode
	/// </summary>
	public enum PreviewMode
    {
        /// <summary>
        /// Save pages as Png
        /// </summary>
        PNG = 0,

        /// <summary>
        /// Save pages as Jpeg
        /// </summary>
        JPEG = 1,

        /// <summary>
        /// Save pages as Bmp
        /// </summary>
        BMP = 2
    }
}

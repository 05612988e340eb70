/*
 * Yields six raster image option values, the format first and the reset-font-folders setting last.
 */
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents raster graphic loading options
    /// </summary>
    [Serializable]
    public sealed partial class RasterImageLoadOptions : BaseImageLoadOptions
    {
        /// <inheritdoc/>
        public override IEnumerable<object> GetEnumerator()
        {
            yield return Format;
            yield return DefaultFont;
            // The OCR state comes from a method call, so it is evaluated each time enumeration
            // reaches this point.
            yield return IsOcrEnabled();
            yield return VectorizationOptions;
            yield return CropArea;
            yield return ResetFontFolders;
        }
    }
}

/*
 * Yields the format, the default font and the reset-font-folders setting, in that order, and no
 * other value enters the sequence.
 */
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents Image loading options
    /// </summary>
    [Serializable]
    public sealed partial class ImageLoadOptions : BaseImageLoadOptions
    {
        /// <inheritdoc/>
        public override IEnumerable<object> GetEnumerator()
        {
            yield return Format;
            yield return DefaultFont;
            yield return ResetFontFolders;
        }
    }
}

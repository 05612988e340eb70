/*
 * Yields only the format and the reset-font-folders setting, so these two values alone make up the
 * sequence for PCL options.
 */
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents PCL loading options
    /// </summary>
    [Serializable]
    public sealed partial class PclLoadOptions : LoadOptions
    {
        /// <inheritdoc/>
        public override IEnumerable<object> GetEnumerator()
        {
            yield return Format;
            yield return ResetFontFolders;
        }
    }
}

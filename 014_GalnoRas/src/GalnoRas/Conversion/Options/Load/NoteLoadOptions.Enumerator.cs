/*
 * Yields format, default font, font substitutes and password in that order; the substitutes
 * collection is yielded as a single item rather than entry by entry.
 */
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents Note loading options
    /// </summary>
    [Serializable]
    public sealed partial class NoteLoadOptions : LoadOptions
    {
        /// <inheritdoc/>
        public override IEnumerable<object> GetEnumerator()
        {
            yield return Format;
            yield return DefaultFont;
            yield return FontSubstitutes;
            yield return Password;
        }
    }
}

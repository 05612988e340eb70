/*
 * Hands the value-object base the two hyphenation flags first, followed by one item for each
 * hyphenation dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Specifies options for setting automatic hyphenation of text.
    /// </summary>
    [Serializable]
    public sealed partial class HyphenationOptions : ValueObject
    {
        /// <inheritdoc />
        protected override IEnumerable<object> GetEnumerator()
        {
            yield return AutoHyphenation;
            yield return HyphenateCaps;

            foreach (KeyValuePair<string, Stream> de in HyphenationDictionaries)
            {
                // Only the key is yielded, never the stream, so dictionaries registered under the
                // same names give the same sequence even when their stream contents differ.
                yield return de.Key;
            }
        }
    }
}

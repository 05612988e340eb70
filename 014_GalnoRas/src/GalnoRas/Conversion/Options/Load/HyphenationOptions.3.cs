using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Hyphenation options
    /// </summary>
    [Serializable]
    public sealed class HyphenationOptions : ValueObject
    {
        /// <summary>
        /// Gets value indicating whether need to automatically hyphenate.
        /// </summary>
        public bool AutoHyphenation { get; set; }
        /// <summary>
        /// Gets value indicating whether need to hyphenate capitalized words.
        /// </summary>
        public bool HyphenateCaps { get; set; }

        /// <summary>
        /// Gets Language dictionaries (where keys is language code and values is dictionaries).
        /// </summary>
        public Dictionary<string, Stream> HyphenationDictionaries { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:GalnoRas.Conversion.Options.Load.HyphenationOptions"/> class.
        /// </summary>
        public HyphenationOptions()
        {
            // The dictionary starts empty and its setter is private, so callers add entries rather
            // than replace it, and GetProperties never meets a null map.
            this.HyphenationDictionaries = new Dictionary<string, Stream>();
        }

        /// <summary>
        /// Gets hyphenation options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with hyphenation options properties.</returns>
        protected internal override IEnumerable<object> GetProperties()
        {
            yield return this.AutoHyphenation;
            yield return this.HyphenateCaps;
            // Only the language keys are yielded, not the streams, so two sets with the same
            // languages but different dictionary streams compare equal. Order follows the
            // dictionary's enumeration.
            foreach (KeyValuePair<string, Stream> pair in this.HyphenationDictionaries)
            {
                yield return pair.Key;
            }
        }
    }
}

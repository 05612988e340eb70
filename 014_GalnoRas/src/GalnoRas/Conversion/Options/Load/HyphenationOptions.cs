using GalnoRas.Conversion.Contracts;
using System;
using System.Collections.Generic;
using System.IO;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// This class is used to define auto-hyphenation options for converter while loading DOCX document.
    /// </summary>
    [Serializable]
    public sealed class HyphenationOptions : ValueObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HyphenationOptions"></see> class.
        /// </summary>
        public HyphenationOptions()
        {
            // Capitalised words are hyphenated by default. Automatic hyphenation itself stays off,
            // because AutoHyphenation keeps the bool default of false.
            HyphenateCaps = true;
            // The keys name the dictionaries and the values are streams. This object holds the
            // streams but never opens or disposes them.
            HyphenationDictionaries = new Dictionary<string, Stream>();
        }

        /// <summary>
        /// Gets or sets flag defining whether the document should be automatically hyphenated after it was loaded by converter.
        /// </summary>
        public bool AutoHyphenation { get; set; }

        /// <summary>
        /// Gets or sets flag defining whether the words in capital letters should be hyphenated.
        /// </summary>
        public bool HyphenateCaps { get; set; }

        /// <summary>
        /// Gets or sets hyphenation dictionaries.
        /// </summary>
        public Dictionary<string, Stream> HyphenationDictionaries { get; set; }

        /// <inheritdoc />
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return AutoHyphenation;
            yield return HyphenateCaps;
            yield return HyphenationDictionaries;
        }
    }
}

namespace DraneZo.Text
{
    /// <summary>
    /// Simple font substitution: replaces one font with another.
    /// </summary>
    public sealed class SimpleFontSubstitution : FontSubstitution
    {
        private string originalFontName;
        private string substitutionFontName;
        private bool isForcedBySaveOption;
        /// <summary>
        /// Starts empty, so without mappings MapCharacter returns every character unchanged.
        /// </summary>
        private CharPair[] characterMappings = new CharPair[0];

        /// <summary>
        ///  Initializes a new instance of the <see cref="SimpleFontSubstitution" /> class.
        /// </summary>
        /// <param name="originalFontName">Original font name.</param>
        /// <param name="substitutionFontName">Substitution font name.</param>
        /// <param name="isForcedBySaveOption">Is forced substitution by save option.</param>
        public SimpleFontSubstitution(string originalFontName, string substitutionFontName, bool isForcedBySaveOption = false)
        {
            this.originalFontName = originalFontName;
            this.substitutionFontName = substitutionFontName;
            this.isForcedBySaveOption = isForcedBySaveOption;
        }

        /// <summary>
        /// The mapping array is kept by reference, not copied. A null array makes MapCharacter
        /// throw when it iterates.
        /// </summary>
        internal SimpleFontSubstitution(string originalFontName, string substitutionFontName, CharPair[] charMapping) : this(originalFontName, substitutionFontName, false)
        {
            characterMappings = charMapping;
        }

        /// <summary>
        /// Gets the original font name.
        /// </summary>
        public string OriginalFontName
        {
            get
            {
                return originalFontName;
            }
        }

        /// <summary>
        /// Gets the substitution font name.
        /// </summary>
        public string SubstitutionFontName
        {
            get
            {
                return substitutionFontName;
            }
        }

        internal CharPair[] GetCharacterMappings()
        {
            return characterMappings;
        }

        /// <summary>
        /// This can only be true through the public constructor. The mapping constructor always
        /// passes false.
        /// </summary>
        internal bool IsForcedBySaveOption()
        {
            return isForcedBySaveOption;
        }

        /// <summary>
        /// A linear scan where the first pair whose First matches wins, so later duplicates of the
        /// same source character are ignored. Any character with no pair comes back as it was.
        /// </summary>
        internal override char MapCharacter(char originalChar)
        {
            foreach (CharPair mapping in GetCharacterMappings())
            {
                if (mapping.First == originalChar)
                {
                    return mapping.Second;
                }
            }

            // There is no substitutions
            return originalChar;
        }
    }
}

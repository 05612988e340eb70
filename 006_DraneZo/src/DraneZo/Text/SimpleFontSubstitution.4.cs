namespace DraneZo.Text
{
    using DraneZo;

    /// <summary>
    /// Subsitutes one font to another.
    /// </summary>
    public sealed class SimpleFontSubstitution : FontSubstitution
    {
        private string originalFontName;
        private string substitutionFontName;
        private bool isForcedBySaveOption;
        /// <summary>
        /// This starts as an empty array rather than null, so MapCharacter can loop without a null
        /// check when the public constructor is used.
        /// </summary>
        private GlyphMapping[] glyphMappings = new GlyphMapping[0];

        /// <summary>
        /// Construct a SimpleFontSubstitution object.
        /// </summary>
        /// <param name="originalFontName">The original font name.</param>
        /// <param name="substitutionFontName">The substitution font name.</param>
        /// <param name="isForcedBySaveOption">True will substitute the font when performing save option.</param>
        public SimpleFontSubstitution(string originalFontName, string substitutionFontName,
            bool isForcedBySaveOption = false)
        {
            this.originalFontName = originalFontName;
            this.substitutionFontName = substitutionFontName;
            this.isForcedBySaveOption = isForcedBySaveOption;
        }

        /// <summary>
        /// characterPairs is stored as given. It must not be null, because MapCharacter iterates it
        /// directly.
        /// </summary>
        internal SimpleFontSubstitution(string originalFontName, string substitutionFontName, GlyphMapping[] characterPairs)
            : this(originalFontName, substitutionFontName, false)
        {
            this.glyphMappings = characterPairs;
        }

        /// <summary>
        /// The original font name.
        /// </summary>
        public string OriginalFontName
        {
            get { return originalFontName; }
        }

        /// <summary>
        /// The substitution font name.
        /// </summary>
        public string SubstitutionFontName
        {
            get { return substitutionFontName; }
        }

        internal GlyphMapping[] GetGlyphMappings()
        {
            return glyphMappings;
        }

        internal bool IsForcedBySaveOption()
        {
            return isForcedBySaveOption;
        }

        /// <summary>
        /// This is a linear scan where the first pair whose fgwy equals the character wins. With
        /// duplicate keys, later pairs are never used, and a character with no pair comes back
        /// unchanged.
        /// </summary>
        internal override char MapCharacter(char oldChar)
        {
            foreach (var characterPair in GetGlyphMappings())
            {
                if (characterPair.fgwy == oldChar)
                    return characterPair.fgwz;
            }

            return oldChar;
        }
    }
}

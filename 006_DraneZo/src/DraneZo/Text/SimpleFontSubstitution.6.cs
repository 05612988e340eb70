namespace DraneZo.Text
{
    public sealed class SimpleFontSubstitution : FontSubstitution
    {
        private string originalName;

        private string substitutionName;

        private bool forcedBySaveOption;

        /// <summary>
        /// Empty by default, so instances made with the public constructor return every character
        /// unchanged.
        /// </summary>
        private CharMapping[] charMappings = new CharMapping[0];

        /// <summary>
        /// Creates new instance of simple font substitution.
        /// </summary>
        /// <param name="originalFontName">Name of original font.</param>
        /// <param name="substitutionFontName">Name of substitution font.</param>
        /// <param name="isForcedBySaveOption">Sets is forced by save option.</param>
        public SimpleFontSubstitution(string originalFontName, string substitutionFontName, bool isForcedBySaveOption = false)
        {
            originalName = originalFontName;
            substitutionName = substitutionFontName;
            forcedBySaveOption = isForcedBySaveOption;
        }

        internal SimpleFontSubstitution(string originalFontName, string substitutionFontName, CharMapping[] charMap)
            : this(originalFontName, substitutionFontName, isForcedBySaveOption: false)
        {
            // The array is kept as given, not copied; a null array makes SubstituteChar throw.
            charMappings = charMap;
        }

        /// <summary>
        /// Gets original font name.
        /// </summary>
        public string OriginalFontName => originalName;

        /// <summary>
        /// Gets substitution font name.
        /// </summary>
        public string SubstitutionFontName => substitutionName;

        internal CharMapping[] GetCharMappings()
        {
            return charMappings;
        }

        internal bool IsForcedBySaveOption()
        {
            return forcedBySaveOption;
        }

        /// <summary>
        /// Linear scan: the first mapping whose eimd equals the character wins, later duplicates
        /// are ignored, and an unmapped character comes back as is.
        /// </summary>
        internal override char SubstituteChar(char a)
        {
            CharMapping[] array = GetCharMappings();
            foreach (CharMapping obj in array)
            {
                if (obj.eimd == a)
                {
                    return obj.eime;
                }
            }
            return a;
        }
    }
}

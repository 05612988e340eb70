namespace DraneZo.Text
{
    /// <summary>
    /// Substitutes only pairs of specified glyphs.
    /// </summary>
    public sealed class SimpleFontSubstitution : FontSubstitution
    {
        private string _originalFontName;
        private string _substitutionFontName;
        private bool _isForcedBySaveOption;
        /// <summary>
        /// Starts empty so that MapCharacter returns every glyph unchanged when the public
        /// constructor supplies no pairs.
        /// </summary>
        private CharacterMapping[] _pairs = new CharacterMapping[0];

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleFontSubstitution"/> class.
        /// </summary>
        /// <param name="originalFontName">Original font name</param>
        /// <param name="substitutionFontName">Substitution font name</param>
        /// <param name="isForcedBySaveOption">Specifies whether substitution was set through save options.</param>
        public SimpleFontSubstitution(string originalFontName, string substitutionFontName, bool isForcedBySaveOption = false)
        {
            _originalFontName = originalFontName;
            _substitutionFontName = substitutionFontName;
            _isForcedBySaveOption = isForcedBySaveOption;
        }

        /// <summary>
        /// On this path the save-option flag is always false.
        /// </summary>
        internal SimpleFontSubstitution(string originalFontName, string substitutionFontName, CharacterMapping[] pairs)
            : this(originalFontName, substitutionFontName, false)
        {
            // The array is kept as passed, not copied. It must not be null because MapCharacter
            // enumerates it.
            _pairs = pairs;
        }

        /// <summary>
        /// Gets a font name which should be substituted.
        /// </summary>
        public string OriginalFontName
        {
            get
            {
                return this._originalFontName;
            }
        }

        /// <summary>
        /// Gets a font name which should substitute the <see cref="OriginalFontName"/>.
        /// </summary>
        public string SubstitutionFontName
        {
            get
            {
                return this._substitutionFontName;
            }
        }

        internal CharacterMapping[] GetFontMappings()
        {
            return _pairs;
        }

        internal bool IsForcedBySaveOption()
        {
            return _isForcedBySaveOption;
        }

        /// <summary>
        /// Linear search. When the same original appears in several pairs the first one wins, and a
        /// glyph with no pair comes back as is.
        /// </summary>
        internal override char MapCharacter(char glyphId)
        {
            foreach (CharacterMapping pair in GetFontMappings())
            {
                if (pair.Original == glyphId)
                {
                    return pair.Substitution;
                }
            }
            return glyphId;
        }
    }
}

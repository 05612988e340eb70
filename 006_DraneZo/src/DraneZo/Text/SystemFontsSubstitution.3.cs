namespace DraneZo.Text
{
    ///<summary>
    /// Represents pdf document fonts substitution with similar system fonts or with default font (due to <see cref="SubstitutionFontCategories"/>)
    ///</summary>
    public sealed class SystemFontsSubstitution : FontSubstitution
    {
        // Font Categories
        private SubstitutionFontCategories _fc;
        private Font _defaultFont;
        private object _syncRoot = new object();

        ///<summary>
        /// Initializes a new instance of the <see cref="SystemFontsSubstitution"/> class.
        ///</summary>
        ///<param name="fontCategories"> <see cref="SubstitutionFontCategories"/> object. </param>
        public SystemFontsSubstitution(SubstitutionFontCategories fontCategories)
        {
            // No null check; the categories object is stored by reference.
            _fc = fontCategories;
        }

        ///<summary>
        /// Gets or sets <see cref="SubstitutionFontCategories"/> object.
        /// Specifies if substitution with similar system font or with default system font 
        /// or with <see cref="DefaultFont"/>.
        ///</summary>
        public SubstitutionFontCategories FontCategories
        {
            get
            {
                return _fc;
            }
            set
            {
                this._fc = value;
            }
        }

        /// <summary>
        /// Gets or sets default font using for substitution fonts that can't be found on the system.
        /// </summary>
        public Font DefaultFont
        {
            get
            {
                // Double-checked lock. The Arial lookup runs only once even with concurrent
                // readers, and only on first read, so constructing the object never searches
                // fonts.
                if (_defaultFont == null)
                {
                    lock (_syncRoot)
                    {
                        if (_defaultFont == null)
                            _defaultFont = FontRepository.FindFont("Arial");
                    }
                }
                return _defaultFont;
            }
            set
            {
                // Assigning null makes the next read look Arial up again.
                _defaultFont = value;
            }
        }
    }
}

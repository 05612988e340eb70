namespace DraneZo.Text
{
    /// <summary>
    /// Substitution of missed characters with system font.
    /// </summary>
    public sealed class SystemFontsSubstitution : FontSubstitution
    {
        private SubstitutionFontCategories fontCategories;
        private Font defaultFont;
        private readonly object defaultFontLock = new();
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemFontsSubstitution" /> class.
        /// </summary>
        /// <param name="fontCategories">The font categories.</param>
        public SystemFontsSubstitution(SubstitutionFontCategories fontCategories)
        {
            this.fontCategories = fontCategories;
        }

        /// <summary>
        /// Gets or sets the font categories.
        /// </summary>
        public SubstitutionFontCategories FontCategories
        {
            get
            {
                return fontCategories;
            }

            set
            {
                fontCategories = value;
            }
        }

        /// <summary>
        /// Gets or sets the default font for substitution. If this font is missed then system font for found character will be used.
        /// </summary>
        public Font DefaultFont
        {
            // Double-checked lazy lookup. After a non-null font is stored, reads skip the lock,
            // and the lock keeps concurrent first reads from each running the lookup.
            get
            {
                if (defaultFont == null)
                {
                    lock (defaultFontLock)
                    {
                        if (defaultFont == null)
                        {
                            defaultFont = FontRepository.FindFont("Arial");
                        }
                    }
                }

                return defaultFont;
            }

            // Setting null is allowed, and the next read looks up the default font again.
            set
            {
                defaultFont = value;
            }
        }
    }
}

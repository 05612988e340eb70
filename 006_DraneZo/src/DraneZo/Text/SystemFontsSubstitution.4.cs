namespace DraneZo.Text
{
    using DraneZo;

    /// <summary>
    /// Uses system font to replace the missing fonts.
    /// </summary>
    public sealed class SystemFontsSubstitution : FontSubstitution
    {
        private SubstitutionFontCategories fontCategories;
        private Font defaultFont;
        private object syncRoot = new object();

        /// <summary>
        /// Constructs a SystemFontsSubstitution object.
        /// </summary>
        /// <param name="fontCategories">The font categories used in font substitution.</param>
        public SystemFontsSubstitution(SubstitutionFontCategories fontCategories)
        {
            this.fontCategories = fontCategories;
        }

        /// <summary>
        /// Gets or sets the font categories used.
        /// </summary>
        public SubstitutionFontCategories FontCategories
        {
            get { return fontCategories; }
            set { fontCategories = value; }
        }

        /// <summary>
        /// Gets or sets the default font used.
        /// </summary>
        public Font DefaultFont
        {
            // The font is looked up lazily on first read. The second null check inside the lock
            // stops two threads from both calling FindFont.
            get
            {
                if (defaultFont == null)
                {
                    lock (syncRoot)
                    {
                        if (defaultFont == null)
                            defaultFont = FontRepository.FindFont(StringDecryptor.fnyf(-1479927688));
                    }
                }

                return defaultFont;
            }
            // This setter bypasses the lock. Setting null makes the next read look up the default
            // again.
            set { defaultFont = value; }
        }
    }
}

using System.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents the standard font substitution used in PDF documents.
    /// </summary>
    /// <remarks>
    /// SystemFontsSubstitution applies substitution rules based on font categories.
    /// </remarks>
    public sealed class SystemFontsSubstitution : FontSubstitution
    {
        private SubstitutionFontCategories fontCategories;
        private Font defaultFont;
        private object defFontLocker = new object();

        /// <summary>
        /// Initializes a new instance of the SystemFontsSubstitution class.
        /// </summary>
        /// <param name="fontCategories">The font categories that determine the substitution rules.</param>
        public SystemFontsSubstitution(SubstitutionFontCategories fontCategories)
        {
            this.fontCategories = fontCategories;
        }

        /// <summary>
        /// Gets or sets the classification of fonts used for substitution rules.
        /// </summary>
        /// <remarks>
        /// FontCategories determine which substitution rules are applied based on the font type.
        /// </remarks>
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
        /// Gets or sets the default substitution font used when no specific substitution is available.
        /// </summary>
        /// <remarks>
        /// DefaultFont serves as the base font for substitution when the original font cannot be matched.
        /// If not explicitly set, a fixed fallback font is looked up in the font repository on first access.
        /// </remarks>
        public Font DefaultFont
        {
            get
            {
                // Double-checked lock. The outer check avoids locking once the font is set, and
                // the inner check keeps two threads from both doing the lookup.
                if (defaultFont == null)
                {
                    lock (defFontLocker)
                    {
                        if (defaultFont == null)
                        {
                            // If the lookup yields null, it runs again on the next access.
                            defaultFont = FontRepository.FindFont(LocalizedStrings.GetString(-1499679077));
                        }
                    }
                }
                return defaultFont;
            }
            // The setter bypasses the lock. Setting null makes the next get look up the fallback
            // font again.
            set
            {
                defaultFont = value;
            }
        }
    }
}

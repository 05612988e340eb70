using System.Linq;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a font substitution rule based on a simple mapping between two character sets.
    /// </summary>
    /// <remarks>
    /// A SimpleFontSubstitution defines how characters from an original font are replaced
    /// with characters from a substitution font when the original font is not available.
    /// This allows text rendering to continue even when the requested font cannot be used,
    /// by substituting missing or unavailable font characters with glyphs from a different font.
    /// </remarks>
    public sealed class SimpleFontSubstitution : FontSubstitution
    {
        private string originalFontName;
        private string substitutionFontName;
        private bool isForcedBySaveOption;
        /// <summary>
        /// Starts empty so that SubstituteChar returns every character unchanged when no
        /// replacements are given.
        /// </summary>
        private CharSubstitution[] charSubstitutions = new CharSubstitution[0];

        /// <summary>
        /// Initializes a new instance of the SimpleFontSubstitution class.
        /// </summary>
        /// <param name="originalFontName">The name of the font that will be replaced.</param>
        /// <param name="substitutionFontName">The name of the font used as substitution.</param>
        /// <param name="isForcedBySaveOption">Whether the substitution is forced by a save option.</param>
        public SimpleFontSubstitution(string originalFontName, string substitutionFontName, bool isForcedBySaveOption = false)
        {
            this.originalFontName = originalFontName;
            this.substitutionFontName = substitutionFontName;
            this.isForcedBySaveOption = isForcedBySaveOption;
        }

        /// <summary>
        /// Overload for per-character replacements, which is never marked as forced by a save
        /// option.
        /// </summary>
        internal SimpleFontSubstitution(string originalFontName, string substitutionFontName, CharSubstitution[] charSubstitutions)
            : this(originalFontName, substitutionFontName, false)
        {
            // The array is kept by reference, and a null array makes SubstituteChar throw when it
            // iterates.
            this.charSubstitutions = charSubstitutions;
        }

        /// <summary>
        /// Gets the original font name that will be replaced.
        /// </summary>
        public string OriginalFontName => originalFontName;

        /// <summary>
        /// Gets the name of the font that will be used as substitution.
        /// </summary>
        public string SubstitutionFontName => substitutionFontName;

        /// <summary>
        /// Returns the stored array itself, so a caller that edits it changes this substitution.
        /// </summary>
        internal CharSubstitution[] GetCharSubstitutions() => charSubstitutions;

        internal bool GetIsForcedBySaveOption() => isForcedBySaveOption;

        /// <summary>
        /// Linear scan where the first pair with a matching From wins, so later pairs with the same
        /// From are ignored. For example, with ('a'→'b') and ('a'→'c'), 'a' becomes 'b'. Characters
        /// with no pair pass through unchanged.
        /// </summary>
        internal override char SubstituteChar(char ch)
        {
            foreach (CharSubstitution pair in GetCharSubstitutions())
            {
                if (pair.From == ch)
                    return pair.To;
            }
            return ch;
        }
    }
}

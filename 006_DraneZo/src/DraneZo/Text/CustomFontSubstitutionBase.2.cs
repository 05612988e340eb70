namespace DraneZo.Text
{
    /// <summary>
    /// Provides an abstract base class for creating concrete font substitution implementations with the <see cref="T:DraneZo.FontRepository"></see> class.
    /// This class is derived from the <see cref="T:DraneZo.Text.FontSubstitution"></see> class.
    /// </summary>
    public class CustomFontSubstitutionBase : FontSubstitution
    {
        /// <summary>
        /// When overridden in a derived class, substitutes the specified original font with another font.
        /// </summary>
        /// <param name="originalFontSpecification">The specification of the original font to substitute.</param>
        /// <param name="substitutionFont">When this method returns, contains the font that replaces the original font; or null if substitution was failed.
        /// This parameter is passed uninitialized.</param>
        /// <returns>A value indicating whether the substitution was successful.</returns>
        public virtual bool TrySubstitute(CustomFontSubstitutionBase.OriginalFontSpecification originalFontSpecification, out Font substitutionFont)
        {
            // Default behavior declines every substitution: the out parameter must be assigned,
            // and null together with false means no replacement was made.
            substitutionFont = null;
            return false;
        }

        /// <summary>
        /// Specification of the original font to substitute.
        /// </summary>
        public sealed class OriginalFontSpecification
        {
            private readonly string originalFontName;
            private readonly bool isEmbedded;
            private readonly bool isSubstitutionUnavoidable;

            /// <summary>
            /// Created only inside the library, and all three values are fixed here with no
            /// setters, so an override always sees an unchanging description of the font it is
            /// asked to replace.
            /// </summary>
            internal OriginalFontSpecification(string originalFontName, bool isEmbedded, bool isSubstitutionUnavoidable)
            {
                this.originalFontName = originalFontName;
                this.isEmbedded = isEmbedded;
                this.isSubstitutionUnavoidable = isSubstitutionUnavoidable;
            }

            /// <summary>
            /// Gets the name of the original font.
            /// </summary>
            public string OriginalFontName
            {
                get { return originalFontName; }
            }

            /// <summary>
            /// Gets a value indicating whether the original font is embedded.
            /// </summary>
            public bool IsEmbedded
            {
                get { return isEmbedded; }
            }

            /// <summary>
            /// Defines whether font substitution is required to output the document, i.e. the original font doesn't exist
            /// and can't be embedded and the original PDF document contains uses of this font.
            /// This property is true if unavoidable font substitution has occurred to help user figure out
            /// why document may look other way than expected.
            /// </summary>
            public bool IsSubstitutionUnavoidable
            {
                get { return isSubstitutionUnavoidable; }
            }
        }
    }
}

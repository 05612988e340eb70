/*
 * Provides an overridable hook for replacing a font: a subclass receives a description of the
 * original font and may supply a substitute.
 */
namespace DraneZo.Text
{
    public class CustomFontSubstitutionBase : FontSubstitution
    {
        /// <summary>
        /// Read-only description of the original font: its name and whether it is embedded and
        /// whether substitution is unavoidable, set only through the internal constructor.
        /// </summary>
        public sealed class OriginalFontSpecification
        {
            private string originalFontName;

            private bool isEmbedded;

            private bool isSubstitutionUnavoidable;

            public string OriginalFontName => originalFontName;

            public bool IsEmbedded => isEmbedded;

            public bool IsSubstitutionUnavoidable => isSubstitutionUnavoidable;

            internal OriginalFontSpecification(string fontName, bool embedded, bool substitutionUnavoidable)
            {
                originalFontName = fontName;
                isEmbedded = embedded;
                isSubstitutionUnavoidable = substitutionUnavoidable;
            }
        }

        /// <summary>
        /// The default declines every request, returning false with a null font, so only an
        /// override can substitute anything.
        /// </summary>
        public virtual bool TrySubstitute(OriginalFontSpecification originalFontSpecification, out Font substitutionFont)
        {
            substitutionFont = null;
            return false;
        }
    }
}

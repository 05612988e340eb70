/*
 * Provides a font substitution hook whose default TrySubstitute declines every request, returning
 * false with a null font. A subclass overrides it to supply a replacement, using the
 * OriginalFontSpecification it receives. That object carries the requested font name and two
 * flags: whether the font was embedded and whether substitution cannot be avoided. Only this
 * assembly can create it, through its internal constructor.
 */
namespace DraneZo.Text
{
    public class CustomFontSubstitutionBase : FontSubstitution
    {
        public virtual bool TrySubstitute(OriginalFontSpecification originalFontSpecification, out Font substitutionFont)
        {
            substitutionFont = null;
            return false;
        }

        public sealed class OriginalFontSpecification
        {
            private readonly string originalFontName;

            private readonly bool isEmbedded;

            private readonly bool isSubstitutionUnavoidable;

            internal OriginalFontSpecification(string originalFontName, bool isEmbedded, bool isSubstitutionUnavoidable)
            {
                this.originalFontName = originalFontName;
                this.isEmbedded = isEmbedded;
                this.isSubstitutionUnavoidable = isSubstitutionUnavoidable;
            }

            public string OriginalFontName
            {
                get
                {
                    return originalFontName;
                }
            }

            public bool IsEmbedded
            {
                get
                {
                    return isEmbedded;
                }
            }

            public bool IsSubstitutionUnavoidable
            {
                get
                {
                    return isSubstitutionUnavoidable;
                }
            }
        }
    }
}

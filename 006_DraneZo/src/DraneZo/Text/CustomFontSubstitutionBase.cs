using System.Linq;

namespace DraneZo.Text
{
    using OriginalFontSpecification = CustomFontSubstitutionBase.OriginalFontSpecification;

    /// <summary>
    /// Base class for custom font substitution strategies.
    /// Derived classes must override at least one of methods.
    /// </summary>
    public class CustomFontSubstitutionBase : FontSubstitution
    {
        /// <summary>
        /// Allows to specify font substitution strategy, different from default one.
        /// </summary>
        /// <param name="substitutionFont">Output parameter, provides font to replace the original one.</param>
        /// <param name="originalFontSpecification">Specification of original font the substituion font should be selected for.</param>
        /// <returns>Returns true, if this method provides substitution font. Otherwise false.</returns>
        public virtual bool TrySubstitute(OriginalFontSpecification originalFontSpecification, out Font substitutionFont)
        {
            // Inherited classes may override this method to provide their own specific font
            // substitution and return true; but if not true, the library will try to
            // substitute using actual, previously used substitution method.
            substitutionFont = null;
            // The base supplies no font. Because substitutionFont is an out parameter, an override
            // must assign it on every path, even when it returns false.
            return false;
        }

        /// <summary>
        /// Represents the original font specification.
        /// </summary>
        public sealed class OriginalFontSpecification
        {
            /// <summary>
            /// Assigned once in the constructor and exposed only through getters.
            /// </summary>
            string originalFontName;
            bool isEmbedded;
            bool isSubstitutionUnavoidable;

            /// <summary>
            /// The constructor is internal, so derived strategies receive specifications from the
            /// library and cannot build their own.
            /// </summary>
            internal OriginalFontSpecification(string originalFontName, bool isEmbedded, bool isSubstitutionUnavoidable)
            {
                this.originalFontName = originalFontName;
                this.isEmbedded = isEmbedded;
                this.isSubstitutionUnavoidable = isSubstitutionUnavoidable;
            }

            /// <inheritdoc cref="Text.Font.FontName"/>
            public string OriginalFontName { get { return originalFontName; } }

            /// <summary>
            /// Status of font embedding.
            /// </summary>
            public bool IsEmbedded { get { return isEmbedded; } }

            /// <summary>
            /// Possibility to avoid font substitution for the font.
            /// </summary>
            public bool IsSubstitutionUnavoidable { get { return isSubstitutionUnavoidable; } }
        }
    }
}

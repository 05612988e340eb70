using System;
using System.Drawing;
using System.Drawing.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// Substitution for the fonts that are used but unavailable in document.
    /// Use <see cref="FontRepository.Substitutions">FontRepository.Substitutions</see> to set.
    /// </summary>
    [Serializable]
    public class CustomFontSubstitutionBase : FontSubstitution
    {
        #region Public Methods

        /// <summary>
        /// Gets the font substitution based on the original font's name and type.
        /// </summary>
        /// <param name="originalFontSpecification">Specification of the font to be substituted.</param>
        /// <param name="substitutionFont">A Font object that provides a substitution for the original font.</param>
        /// <returns>A value indicating if the substitution font to be found.</returns>
        public virtual bool TrySubstitute(OriginalFontSpecification originalFontSpecification, out Font substitutionFont)
        {
            // By default nothing is substituted. A derived class overrides this, sets
            // substitutionFont and returns true; the out parameter must be assigned on every path,
            // hence the null.
            substitutionFont = null;
            return false;
        }

        #endregion

        /// <summary>
        /// Specifies a Font.
        /// </summary>
        public sealed class OriginalFontSpecification
        {
            private string originalFontName;
            private bool isEmbedded;
            private bool isSubstitutionUnavoidable;

            #region Constructors
            /// <summary>
            /// Created only by the library. All three values are fixed here and are read-only
            /// afterwards.
            /// </summary>
            internal OriginalFontSpecification(string originalFontName, bool isEmbedded, bool isSubstitutionUnavoidable)
            {
                this.originalFontName = originalFontName;
                this.isEmbedded = isEmbedded;
                this.isSubstitutionUnavoidable = isSubstitutionUnavoidable;
            }
            #endregion

            /// <summary>
            /// Gets the name of the Font.
            /// </summary>
            public string OriginalFontName
            {
                get { return this.originalFontName; }
            }

            /// <summary>
            /// Gets a value indicating whether a Font is embedded.
            /// </summary>
            public bool IsEmbedded
            {
                get { return this.isEmbedded; }
            }

            /// <summary>
            /// Gets a value indicating whether a Font is substituted.
            /// </summary>
            public bool IsSubstitutionUnavoidable
            {
                get { return this.isSubstitutionUnavoidable; }
            }
        }
    }
}

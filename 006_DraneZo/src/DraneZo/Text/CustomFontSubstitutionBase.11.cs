/*
 * Provides an overridable hook for font substitution: a subclass receives the original font's name
 * and embedding flags and may return a replacement Font through TrySubstitute.
 */
namespace DraneZo.Text
{
    /// <summary>
    /// Base class, use it to implement your own customized font substitution.
    /// </summary>
    public class CustomFontSubstitutionBase : FontSubstitution
    {
		public sealed class OriginalFontSpecification
        {
			private string originalFontName;
			private bool isEmbedded;
			private bool isSubstitutionUnavoidable;

			internal OriginalFontSpecification(string originalFontName, bool isEmbedded, bool isSubstitutionUnavoidable)
            {
				this.originalFontName = originalFontName;
				this.isEmbedded = isEmbedded;
				this.isSubstitutionUnavoidable = isSubstitutionUnavoidable;
			}

            public string OriginalFontName => originalFontName;

            public bool IsEmbedded => isEmbedded;

            public bool IsSubstitutionUnavoidable => isSubstitutionUnavoidable;
        }

        /// <summary>
        /// Declines every request by default, leaving the out font null and returning false, so a
        /// subclass must override this to supply any substitute font.
        /// </summary>
        public virtual bool TrySubstitute(OriginalFontSpecification originalFontSpecification, out Font substitutionFont) 
		{
			substitutionFont = null;
			return false;
		}
    }
}

namespace DraneZo.Text;

/// <summary>
///     Base custom font substitution class.
/// </summary>
public class CustomFontSubstitutionBase : FontSubstitution
{
    /// <summary>
    ///     Tries to substitute custom font.
    /// </summary>
    /// <param name="originalFontSpecification">Original font specification.</param>
    /// <param name="substitutionFont">Substitution font.</param>
    /// <returns><c>true</c> if substitution font was created.</returns>
    public virtual bool TrySubstitute(CustomFontSubstitutionBase.OriginalFontSpecification originalFontSpecification, out Font substitutionFont)
    {
        // The default declines every font. Subclasses override this to supply a substitute and
        // return true.
        substitutionFont = null;
        return false;
    }

    /// <summary>
    ///     Represents information about original font.
    /// </summary>
    public sealed class OriginalFontSpecification
    {
        private string name;
        private bool isEmbedded;
        private bool isSubstitutionUnavoidable;

        /// <summary>
        /// Built by the library to describe the font being replaced. The values cannot be changed
        /// after construction.
        /// </summary>
        internal OriginalFontSpecification(string name, bool isEmbedded, bool isSubstitutionUnavoidable)
        {
            this.name = name;
            this.isEmbedded = isEmbedded;
            this.isSubstitutionUnavoidable = isSubstitutionUnavoidable;
        }

        /// <summary>
        ///     Gets original font name.
        /// </summary>
        public string OriginalFontName
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether a font font file is embedded
        /// </summary>
        public bool IsEmbedded
        {
            get
            {
                return isEmbedded;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the font is a font file and if substitution is unavoidable.
        /// </summary>
        public bool IsSubstitutionUnavoidable
        {
            get
            {
                return isSubstitutionUnavoidable;
            }
        }
    }
}

using System;

namespace DraneZo.Text
{
	/// <summary>
	/// Base class for user-defined font substitution method, MUST be overridden in user code.
	/// </summary>
	public class CustomFontSubstitutionBase : FontSubstitution
	{
        /// <summary>
        /// The method is called when a suitable font from available fonts cannot be found
        /// </summary>
        /// <param name="originalFontSpecification">Specification of original font which cannot be found</param>
        /// <param name="substitutionFont">Substitution font for the font or null if no substitution font was found</param>
        /// <returns>True if a substitution font was found</returns>
		public virtual bool TrySubstitute(OriginalFontSpecification originalFontSpecification, out Font substitutionFont)
		{
            // The base never substitutes: it reports no font and false.
            substitutionFont = null;
            return false;
		}

		/// <summary>
		/// Allows to retrieve the font informations for the original font whose substitution is in progress. 
		/// </summary>
        public sealed class OriginalFontSpecification
		{
			/// <summary>
			/// Values are fixed at construction, and only this assembly can construct the object.
			/// </summary>
			private String _fontName;
			private bool _isEmbedded;
			private bool _isSubstitutionUnavoidable;

            internal OriginalFontSpecification(String fontName, bool isEmbedded, bool isSubstitutionUnavoidable)
			{
				_fontName = fontName;
				_isEmbedded = isEmbedded;
				_isSubstitutionUnavoidable = isSubstitutionUnavoidable;
			}

			/// <summary>
			/// Gets the original font name.
			/// </summary>
			public String OriginalFontName
			{
				get { return _fontName; }
			}

			/// <summary>
			/// Gets the a value indicating whether the original font is embedded
			/// </summary>
			public bool IsEmbedded
			{
				get { return _isEmbedded; }
			}

			/// <summary>
			/// Gets the value indicating whether the substitution is necessary or the substituting is an optional.
			/// </summary>
			public bool IsSubstitutionUnavoidable
			{
				get { return _isSubstitutionUnavoidable; }
			}
		}
	}
}

namespace DraneZo.Text
{
	/// <summary>
	/// Base class for creating and using your own implementation of FontSubstitution interface.
	/// </summary>
	public class CustomFontSubstitutionBase : FontSubstitution
	{
		/// <summary>
		/// Font substitution method.
		/// </summary>
		public virtual bool TrySubstitute(OriginalFontSpecification originalFontSpecification, out Font substitutionFont)
		{
			// The default substitutes nothing: false with a null font means no substitution was
			// made. Override to supply a font.
			substitutionFont = null;
			return false;
		}

		/// <summary>
		/// The original font's specification class.
		/// </summary>
		public sealed class OriginalFontSpecification
		{
			private readonly string originalFontName;

			private readonly bool isEmbedded;

			private readonly bool isSubstitutionUnavoidable;

			/// <summary>
			/// Only created internally; the values are fixed here and read-only for substitution
			/// implementations.
			/// </summary>
			internal OriginalFontSpecification(string originalFontName, bool isEmbedded, bool isSubstitutionUnavoidable)
			{
				this.originalFontName = originalFontName;
				this.isEmbedded = isEmbedded;
				this.isSubstitutionUnavoidable = isSubstitutionUnavoidable;
			}

			/// <summary>
			/// Gets the original font's name.
			/// </summary>
			public string OriginalFontName => originalFontName;

			/// <summary>
			/// Returns true if the original font is embedded in the document.
			/// </summary>
			public bool IsEmbedded => isEmbedded;

			/// <summary>
			/// Returns true if there is no way to use a font from the document instead of a substitution font.
			/// </summary>
			public bool IsSubstitutionUnavoidable => isSubstitutionUnavoidable;
		}
	}
}

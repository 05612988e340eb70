namespace DraneZo.Text
{
	/// <summary>
	/// Custom font substitution logic.
	/// </summary>
	public class CustomFontSubstitutionBase : FontSubstitution
	{
		/// <summary>
		/// Tries to provide a substitute font when one is required or beneficial.
		/// </summary>
		/// <param name="originalFontSpecification">A <see cref="OriginalFontSpecification"/> instance that describes the font that is requested to be substituted.</param>
		/// <param name="substitutionFont">Returns when successful <see cref="Font"/> that should be used instead of the requested one.</param>
		/// <returns><c>True</c> when a substitute font was found and returned in <paramref name="substitutionFont"/> parameter; otherwise <c>false</c> and the standard logic will be applied.</returns>
		virtual public bool TrySubstitute(OriginalFontSpecification originalFontSpecification, out Font substitutionFont)
		{
			// The out parameter must be assigned on every path. This default never substitutes, so
			// subclasses override it and return true only when they set a font.
			substitutionFont = null;
			return false;
		}

		/// <summary>
		/// Provides information about a font that requires substitution.
		/// </summary>
		public sealed class OriginalFontSpecification
		{
			private string _name;

			private bool _embedded;

			private bool _unavoidable;

			/// <summary>
			/// Only library code can construct this; the values are fixed here and exposed
			/// read-only.
			/// </summary>
			internal OriginalFontSpecification(string origFontName, bool origFontEmbedded, bool fontSubstitutionUnavoidable)
			{
				_name = origFontName;
				_embedded = origFontEmbedded;
				_unavoidable = fontSubstitutionUnavoidable;
			}

			/// <summary>
			/// Gets the name of the font that the restoring of original is requested.
			/// </summary>
			public string OriginalFontName
			{
				get { return this._name;	}
			}

			/// <summary>
			/// Gets a value indicating whether the requested font is embedded in the current document.
			/// </summary>
			public bool IsEmbedded
			{
				get { return _embedded; }
			}

			/// <summary>
			/// Gets a value indicating whether substitution is unavoidable because font is not accessible at all.
			/// </summary>
			public bool IsSubstitutionUnavoidable
			{
				get { return _unavoidable; }
			}
		}
	}
}

namespace GalnoRas.Conversion.Contracts
{
	using System;
	using System.Collections.Generic;
	using GalnoRas.Conversion.Exceptions;

	/// <summary>
	/// Represents a <see cref="FontSubstitute"/> rule.
	/// </summary>
	[Serializable]
	public class FontSubstitute : ValueObject
	{
		/// <summary>
		/// Set only through the factory, so neither name is ever null or empty.
		/// </summary>
		private string originalFontName;

		private string substituteFontName;

		/// <summary>
		/// Initializes a new instance of the <see cref="FontSubstitute"/> class.
		/// </summary>
		/// <param name="originalFont">The original font.</param>
		/// <param name="substituteWith">The substitute font.</param>
		private FontSubstitute(string originalFont, string substituteWith)
		{
			// The private constructor forces callers through Create, which does the validation.
			this.SetOriginalFontName(originalFont);
			this.SetSubstituteFontName(substituteWith);
		}

		/// <summary>
		/// Gets the original font name.
		/// </summary>
		public string OriginalFontName => this.originalFontName;

		private void SetOriginalFontName(string value)
		{
			this.originalFontName = value;
		}

		/// <summary>
		/// Gets the substitute font name.
		/// </summary>
		public string SubstituteFontName => this.substituteFontName;

		private void SetSubstituteFontName(string value)
		{
			this.substituteFontName = value;
		}

		/// <inheritdoc/>
		protected override IEnumerable<object> GetEqualityComponents()
		{
			// Two rules are equal when both names match, in this order.
			yield return this.OriginalFontName;
			yield return this.SubstituteFontName;
		}

		/// <summary>
		/// Creates a new font substitute rule.
		/// </summary>
		/// <param name="originalFont">The original font name.</param>
		/// <param name="substituteWith">The substitute font name.</param>
		/// <returns>A new <see cref="FontSubstitute"/> instance.</returns>
		/// <exception cref="GalnoRas.Conversion.Exceptions.FontSubstituteException">Non empty, non blank string must be provided for original font. - originalFont
		/// or
		/// Non empty, non blank string must be provided for substitute font. - substituteWith</exception>
		public static FontSubstitute Create(string originalFont, string substituteWith)
		{
			// Null, empty and whitespace-only strings are rejected.
			if (string.IsNullOrWhiteSpace(originalFont))
			{
				throw new FontSubstituteException($"Please, specify original font");
			}

			if (string.IsNullOrWhiteSpace(substituteWith))
			{
				throw new FontSubstituteException($"Please, specify substitute font");
			}

			return new FontSubstitute(originalFont, substituteWith);
		}
	}
}

using System;

namespace DraneZo.DataEditor
{
	/// <summary> Represents a string entry of PDF.</summary>
	public sealed class CosPdfString : CosPdfPrimitive
	{
		/// <summary>
		/// Part of equality, so the same text in hex and literal form counts as two different
		/// values.
		/// </summary>
		private readonly bool _isHexadecimal;

		private readonly string _value;

		/// <summary>
		///   Initializes a new instance of the <see cref="T:DraneZo.DataEditor.CosPdfString" /> class.
		///     </summary>
		/// <param name="value">The value of the element.</param>
		/// <param name="isHexadecimal">Whether the string is hexadecimal.</param>
		public CosPdfString(string value, bool isHexadecimal)
		{
			// Unlike CosPdfName, nothing is validated here.
			_value = value;
			_isHexadecimal = isHexadecimal;
		}

		/// <summary>
		///   Gets value that determines whether the string is hexadecimal.
		///     </summary>
		/// <returns>
		///   <see langword="true" /> if the string is hexadecimal; otherwise,  <see langword="false" />.
		///     </returns>
		public bool IsHexadecimal
		{
			get
			{
				return _isHexadecimal;
			}
		}

		/// <summary>
		///   Gets the value of the <see cref="T:DraneZo.DataEditor.CosPdfString" /> .
		///     </summary>
		/// <returns>
		///   An string that represents the value of the  <see cref="T:DraneZo.DataEditor.CosPdfString" />.
		///     </returns>
		public string Value
		{
			get
			{
				return _value;
			}
		}

		/// <summary>Gets the <see cref="T:DraneZo.DataEditor.CosPdfString" />.</summary>
		/// <returns>The <see cref="T:DraneZo.DataEditor.CosPdfString" />.</returns>
		public override CosPdfString ToCosPdfString()
		{
			return this;
		}

		/// <summary>Returns the string of the PDF dictionary entry.</summary> <returns>String of the PDF dictionary entry.</returns>
		public override string ToString()
		{
			// Returns the raw text without delimiters, unlike CosPdfName, which adds a slash.
			return _value;
		}

		/// <summary>
		/// Returns the hash code for the current <see cref="T:DraneZo.DataEditor.CosPdfString" />.
		/// </summary>
		/// <returns>
		/// The hash code for the current <see cref="T:DraneZo.DataEditor.CosPdfString" />.
		/// </returns>
		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current <see cref="T:DraneZo.DataEditor.CosPdfString" />.
		/// </summary>
		/// <param name="obj">The object to compare with the current <see cref="T:DraneZo.DataEditor.CosPdfString" />.</param>
		/// <returns>
		///     <see langword="true" /> if the specified object is equal to the  <see cref="T:DraneZo.DataEditor.CosPdfString" />; otherwise, <see langword="false" />.
		///     </returns>
		public override bool Equals(object obj)
		{
			if (!(obj is CosPdfString cosPdfString))
			{
				return false;
			}
			// Both the hex flag and the text must match, e.g. "AB" in hex form never equals "AB"
			// in literal form.
			if (_isHexadecimal == cosPdfString.IsHexadecimal)
			{
				return _value.Equals(cosPdfString._value);
			}
			return false;
		}

		internal override IDocumentObject ToNativeObject(INodeBase infrastructure)
		{
			// The only value type shown here that uses the dictionary's node when converted.
			return new PdfString(infrastructure, _value, _isHexadecimal);
		}
	}
}

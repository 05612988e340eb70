using System;

namespace DraneZo.DataEditor
{
	/// <summary>
	/// Represents an immutable PDF string.
	/// </summary>
	public sealed class CosPdfString : CosPdfPrimitive
	{
		private readonly bool _isHexadecimal;

		private readonly string _value;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.DataEditor.CosPdfString" /> class.
		/// </summary>
		/// <param name="value">String value.</param>
		/// <param name="isHexadecimal"> True if string is hexadecimal; otherwise, false.</param>
		public CosPdfString(string value, bool isHexadecimal)
		{
			// The value is not checked. With a null value, ToString returns null, and GetHashCode
			// and Equals throw NullReferenceException.
			_value = value;
			_isHexadecimal = isHexadecimal;
		}

		/// <summary>
		/// Determines the hexadecimal representation of the string.
		/// </summary>
		public bool IsHexadecimal => _isHexadecimal;

		/// <summary>
		/// Gets the <see cref="P:DraneZo.DataEditor.CosPdfString.Value" /> property that represents the PDF string value.
		/// </summary>
		public string Value => _value;

		/// <summary>Converts <see cref="T:DraneZo.DataEditor.CosPdfString" /> object to <see cref="T:DraneZo.DataEditor.CosPdfString" /> object.</summary>
		/// <returns><see cref="T:DraneZo.DataEditor.CosPdfString" />.</returns>
		public override CosPdfString ToCosPdfString()
		{
			return this;
		}

		/// <summary>Represents CosPdfString instance as String.</summary>
		/// <returns>String.
		/// </returns>
		public override string ToString()
		{
			return _value;
		}

		/// <summary>Get hash code.</summary>
		/// <returns>Hash.</returns>
		public override int GetHashCode()
		{
			// Only the text feeds the hash. That is consistent with Equals, because equal strings
			// always share their text.
			return _value.GetHashCode();
		}

		/// <summary>Determines whether the specified Object is equal to the current Object.</summary>
		/// <param name="obj">PDF object.</param>
		/// <returns>True if the object is equal.</returns>
		public override bool Equals(object obj)
		{
			if (!(obj is CosPdfString cosPdfString))
			{
				return false;
			}
			// Both the hex flag and the ordinal text must match, so the same text with a different
			// flag is unequal.
			return _isHexadecimal == cosPdfString.IsHexadecimal && _value.Equals(cosPdfString._value);
		}

		internal override IPdfNode ToNativeObject(IDocumentNode idGenerator)
		{
			// Unlike names and numbers, the native string is built against the given document
			// node.
			return new ElementIdEntry(idGenerator, _value, _isHexadecimal);
		}
	}
}

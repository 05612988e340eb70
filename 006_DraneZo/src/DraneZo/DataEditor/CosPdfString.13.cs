using System;

namespace DraneZo.DataEditor
{
	/// <summary>
	/// Represents a PDF string object.
	/// </summary>
	public sealed class CosPdfString : CosPdfPrimitive
	{
		private readonly bool isHexadecimal;

		private readonly string text;

		/// <summary>Initializes a new instance.</summary>
		/// <param name="value">The string.</param>
		/// <param name="isHexadecimal">A value indicating whether the string is defined as hexadecimal.</param>
		public CosPdfString(string value, bool isHexadecimal)
		{
			// The value is stored unchecked. With null, GetHashCode and Equals throw
			// NullReferenceException.
			text = value;
			this.isHexadecimal = isHexadecimal;
		}

		/// <summary>
		/// Represents a value indicating whether the string is defined as hexadecimal.
		/// </summary>
		public bool IsHexadecimal
		{
			get
			{
				return isHexadecimal;
			}
		}

		/// <summary>
		/// Represents a string value of the current instance.
		/// </summary>
		public string Value
		{
			get
			{
				return text;
			}
		}

		/// <summary>
		/// Returns the current CosPdfString object.
		/// </summary>
		/// <returns></returns>
		public override CosPdfString ToCosPdfString()
		{
			return this;
		}

		/// <summary>
		/// Returns the string value of the current instance.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Returns the raw text without delimiters, unlike CosPdfName, which adds the leading
			// slash.
			return text;
		}

		/// <summary>Serves as a hash function for current instance.</summary>
		/// <returns>A hash code for the current CosPdfString instance.</returns>
		public override int GetHashCode()
		{
			return text.GetHashCode();
		}

		/// <summary>Determines whether the specified object is equal to the current instance.</summary>
		/// <param name="obj">The object with which the comparison is done.</param>
		/// <returns>True if the current instance is equal to the parameter else false.</returns>
		public override bool Equals(object obj)
		{
			if (!(obj is CosPdfString cosPdfString))
			{
				return false;
			}
			// Both the hexadecimal flag and the text must match. The same text in literal and
			// hexadecimal form is unequal.
			if (isHexadecimal == cosPdfString.IsHexadecimal)
			{
				// The comparison is ordinal and case-sensitive.
				return text.Equals(cosPdfString.text);
			}
			return false;
		}

		internal override IPdfObject CreateCosObject(IKeyedSource value)
		{
			// The source is passed through to the new string object, unlike the number and name
			// wrappers.
			return new CosStringObject(value, text, isHexadecimal);
		}
	}
}

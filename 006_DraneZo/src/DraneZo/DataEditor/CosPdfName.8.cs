using System;

namespace DraneZo.DataEditor
{
	/// <summary>
	/// Represents an immutable PDF name.
	/// </summary>
	public sealed class CosPdfName : CosPdfPrimitive
	{
		private readonly string _value;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.DataEditor.CosPdfName" /> class.
		/// </summary>
		/// <param name="value">String value</param>
		/// <exception cref="T:System.ArgumentOutOfRangeException"> is null, or is an empty string.</exception>
		public CosPdfName(string value)
		{
			// Null and empty values both throw ArgumentOutOfRangeException, not
			// ArgumentNullException.
			if (string.IsNullOrEmpty(value))
			{
				throw new ArgumentOutOfRangeException("value", "Argument cannot be null or empty");
			}
			_value = value;
		}

		/// <summary>
		/// Gets the <see cref="P:DraneZo.DataEditor.CosPdfName.Value" /> property that represents the PDF name value.
		/// </summary>
		public string Value => _value;

		/// <summary>Converts <see cref="T:DraneZo.DataEditor.CosPdfName" /> object to <see cref="T:DraneZo.DataEditor.CosPdfName" /> object.</summary>
		/// <returns><see cref="T:DraneZo.DataEditor.CosPdfName" />.</returns>
		public override CosPdfName ToCosPdfName()
		{
			return this;
		}

		/// <summary>Represents CosPdfName with format "/value".</summary>
		/// <returns>String that represents <see cref="T:DraneZo.DataEditor.CosPdfName" />.
		/// </returns>
		public override string ToString()
		{
			// Example: the value "Type" gives "/Type".
			return "/" + _value;
		}

		/// <summary>Get hash code.</summary>
		/// <returns>Hash.</returns>
		public override int GetHashCode()
		{
			// The hash comes from the same text that Equals compares, so equal names share a hash.
			return _value.GetHashCode();
		}

		/// <summary>Determines whether the specified Object is equal to the current Object.</summary>
		/// <param name="obj">PDF object.</param>
		/// <returns>True if the object is equal.</returns>
		public override bool Equals(object obj)
		{
			if (!(obj is CosPdfName cosPdfName))
			{
				return false;
			}
			// Uses string.Equals, so the comparison is ordinal and case-sensitive: "Type" and
			// "type" differ.
			return _value.Equals(cosPdfName._value);
		}

		internal override IPdfNode ToNativeObject(IDocumentNode idGenerator)
		{
			return new PdfName(_value);
		}
	}
}

using System.Globalization;

namespace DraneZo.DataEditor
{
	/// <summary>
	/// Represents an immutable PDF number.
	/// </summary>
	public sealed class CosPdfNumber : CosPdfPrimitive
	{
		private readonly double _value;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.DataEditor.CosPdfNumber" /> class.
		/// </summary>
		/// <param name="value">Double value.</param>
		public CosPdfNumber(double value)
		{
			_value = value;
		}

		/// <summary>
		/// Gets the <see cref="P:DraneZo.DataEditor.CosPdfNumber.Value" /> property that represents the PDF number value.
		/// </summary>
		public double Value => _value;

		/// <summary>Converts <see cref="T:DraneZo.DataEditor.CosPdfPrimitive" /> object to <see cref="T:DraneZo.DataEditor.CosPdfNumber" /> object.</summary>
		/// <returns><see cref="T:DraneZo.DataEditor.CosPdfNumber" />.</returns>
		public override CosPdfNumber ToCosPdfNumber()
		{
			return this;
		}

		/// <summary>Represents CosPdfNumber as string.</summary>
		/// <returns>String that represents <see cref="T:DraneZo.DataEditor.CosPdfNumber" />.
		/// </returns>
		public override string ToString()
		{
			// Uses round-trip format with the invariant culture, so 1.5 always prints "1.5" and
			// never "1,5".
			return _value.ToString("R", CultureInfo.InvariantCulture);
		}

		/// <summary>Get hash code.</summary>
		/// <returns>Hash.</returns>
		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}

		/// <summary>Determines whether the specified Object is equal to the current Object.</summary>
		/// <param name="obj">PDF object.</param>
		/// <returns>True if the object is equal.</returns>
		public override bool Equals(object obj)
		{
			if (!(obj is CosPdfNumber cosPdfNumber))
			{
				return false;
			}
			// Compares with ==, so a NaN number never equals any number, including itself.
			return _value == cosPdfNumber._value;
		}

		internal override IPdfNode ToNativeObject(IDocumentNode idGenerator)
		{
			return new PdfNumber(_value);
		}
	}
}

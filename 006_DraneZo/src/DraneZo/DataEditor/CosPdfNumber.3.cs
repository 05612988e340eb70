using System.Globalization;

namespace DraneZo.DataEditor
{
	/// <summary> Represents a numeric entry of PDF.</summary>
	public sealed class CosPdfNumber : CosPdfPrimitive
	{
		/// <summary>
		/// Stored as double, so integers and reals share one type.
		/// </summary>
		private readonly double _value;

		/// <summary>
		///   Initializes a new instance of the <see cref="T:DraneZo.DataEditor.CosPdfNumber" /> class.
		///     </summary>
		/// <param name="value">The value of the element.</param>
		public CosPdfNumber(double value)
		{
			_value = value;
		}

		/// <summary>
		///   Gets the value of the <see cref="T:DraneZo.DataEditor.CosPdfNumber" /> .
		///     </summary>
		/// <returns>
		///   A number that represents the value of the  <see cref="T:DraneZo.DataEditor.CosPdfNumber" />.
		///     </returns>
		public double Value
		{
			get
			{
				return _value;
			}
		}

		/// <summary>Gets the <see cref="T:DraneZo.DataEditor.CosPdfNumber" />.</summary>
		/// <returns>The <see cref="T:DraneZo.DataEditor.CosPdfNumber" />.</returns>
		public override CosPdfNumber ToCosPdfNumber()
		{
			return this;
		}

		/// <summary>Returns the string of the PDF dictionary entry.</summary> <returns>String of the PDF dictionary entry.</returns>
		public override string ToString()
		{
			// The "R" format with invariant culture gives text that parses back to the same double
			// and always uses a period, e.g. 12.5 gives "12.5".
			return _value.ToString("R", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Returns the hash code for the current <see cref="T:DraneZo.DataEditor.CosPdfNumber" />.
		/// </summary>
		/// <returns>
		/// The hash code for the current <see cref="T:DraneZo.DataEditor.CosPdfNumber" />.
		/// </returns>
		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current <see cref="T:DraneZo.DataEditor.CosPdfNumber" />.
		/// </summary>
		/// <param name="obj">The object to compare with the current <see cref="T:DraneZo.DataEditor.CosPdfNumber" />.</param>
		/// <returns>
		///     <see langword="true" /> if the specified object is equal to the  <see cref="T:DraneZo.DataEditor.CosPdfNumber" />; otherwise, <see langword="false" />.
		///     </returns>
		public override bool Equals(object obj)
		{
			if (!(obj is CosPdfNumber cosPdfNumber))
			{
				return false;
			}
			// Plain double equality: NaN never equals itself here, although its hash code is
			// stable.
			return _value == cosPdfNumber._value;
		}

		internal override IDocumentObject ToNativeObject(INodeBase infrastructure)
		{
			return new PdfNumber(_value);
		}
	}
}

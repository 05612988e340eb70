using System.Globalization;

namespace DraneZo.DataEditor
{
	/// <summary>
	/// Represents a PDF numeric object.
	/// </summary>
	public sealed class CosPdfNumber : CosPdfPrimitive
	{
		private readonly double number;

		/// <summary>
		/// The initialization method of the class.
		/// </summary>
		/// <param name="value">The double value.</param>
		public CosPdfNumber(double value)
		{
			// Any double is accepted, including NaN and infinities.
			number = value;
		}

		/// <summary>
		/// Represents the current numeric value.
		/// </summary>
		public double Value
		{
			get
			{
				return number;
			}
		}

		/// <summary>
		/// Returns the current CosPdfNumber object.
		/// </summary>
		/// <returns></returns>
		public override CosPdfNumber ToCosPdfNumber()
		{
			return this;
		}

		/// <summary>
		/// Returns a string of the current instance in the PDF format.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Up to eight fractional digits, invariant culture. For example, 2.0 gives "2", 1.5
			// gives "1.5" and 0.123456789 gives "0.12345679".
			return number.ToString("0.########", CultureInfo.InvariantCulture);
		}

		/// <summary>Serves as a hash function for current instance.</summary>
		/// <returns>A hash code for the current CosPdfNumber instance.</returns>
		public override int GetHashCode()
		{
			return number.GetHashCode();
		}

		/// <summary>Determines whether the specified object is equal to the current instance.</summary>
		/// <param name="obj">The object with which the comparison is done.</param>
		/// <returns>True if the current instance is equal to the parameter else false.</returns>
		public override bool Equals(object obj)
		{
			if (!(obj is CosPdfNumber cosPdfNumber))
			{
				return false;
			}
			// Plain double equality applies: NaN never equals any instance, including itself.
			return number == cosPdfNumber.number;
		}

		internal override IPdfObject CreateCosObject(IKeyedSource value)
		{
			CosNumberObject cosNumberObject = new CosNumberObject(number);
			return cosNumberObject;
		}
	}
}

using System.Globalization;

namespace DraneZo.DataEditor
{
	/// <summary>
	/// Represents a PDF numeric object.
	/// This type uses DraneZo.ICosPdfPrimitive.ToCosPdfNumber method.
	/// </summary>
	public sealed class CosPdfNumber : CosPdfPrimitive
	{
		/// <summary>
		/// Stored as a double, so integers above 2^53 lose precision: 9007199254740993 is kept as
		/// 9007199254740992.
		/// </summary>
		private readonly double value;

		/// <summary>
		/// Gets the int, long or floating point value of a <see cref="T:DraneZo.DataEditor.CosPdfNumber" />.
		/// </summary>
		/// <returns>The numeric value of a <see cref="T:DraneZo.DataEditor.CosPdfNumber" />.</returns>
		public double Value
		{
			get
			{

				return this.value;
			}
		}

		internal override IPdfObject ToPdfObject(INodeInfo document)
		{
			// A number needs nothing from the document, so the argument is not used.
			NumberValue obj = new NumberValue(this.value);

			return obj;
		}

		/// <summary>
		/// Returns this instance.
		/// </summary>
		/// <returns>This instance.</returns>
		public override CosPdfNumber ToCosPdfNumber()
		{

			return this;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.DataEditor.CosPdfNumber" /> class. PDF numeric objects are used in DraneZo for represent numbers.
		/// </summary>
		/// <param name="value">The value of the created instance.</param>
		public CosPdfNumber(double value)
		{
			this.value = value;
		}

		/// <summary>
		/// Return the textual representation of this instance.
		/// </summary>
		/// <returns>The textual representation of this instance.</returns>
		public override string ToString()
		{

			// "R" with the invariant culture gives a round-trippable string with a '.' decimal
			// point on any machine; 0.1 prints as "0.1".
			return this.value.ToString("R", CultureInfo.InvariantCulture);
		}

		/// <summary />
		public override int GetHashCode()
		{

			return this.value.GetHashCode();
		}

		/// <summary />
		public override bool Equals(object obj)
		{
			CosPdfNumber cosPdfNumber = obj as CosPdfNumber;
			if (cosPdfNumber == null)
			{

				return false;
			}

			// The comparison is exact, so 0.1 + 0.2 and 0.3 count as different numbers.
			return this.value == cosPdfNumber.value;
		}
	}
}

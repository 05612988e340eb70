/*
 * Wraps one double as an immutable PDF number, formatting it with the invariant culture and
 * converting it to an engine NumberObject.
 */
using System.Globalization;
namespace DraneZo.DataEditor
{
	public sealed class CosPdfNumber : CosPdfPrimitive
	{
		private readonly double value;

		public double Value => value;

		public CosPdfNumber(double value)
		{
			this.value = value;
		}

		public override CosPdfNumber ToCosPdfNumber()
		{
			return this;
		}

		public override string ToString()
		{
			return value.ToString(StringTable.GetString(-701849215), CultureInfo.InvariantCulture);
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			CosPdfNumber cosPdfNumber = obj as CosPdfNumber;
			if (cosPdfNumber == null)
			{
				return false;
			}
			// Compared with ==, so a NaN value never equals another NaN, not even itself.
			return value == cosPdfNumber.value;
		}

		internal override IDomNode ToNativeObject(IExtendedNode node)
		{
			return new NumberObject(value);
		}
	}
}

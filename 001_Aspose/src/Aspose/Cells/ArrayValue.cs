/*
 * Holds an Array as a variant value of kind 9. Value3 hands the Array out and Value2 takes one in.
 * Clone and AssignFrom copy the reference and the flags, so copies share one Array instance.
 */
using System;

namespace Aspose.Cells
{
	internal sealed class ArrayValue : VariantBase
	{
		private Array items;

		public ArrayValue()
			: base(9)
		{
		}

		public Array GetItems()
		{
			return items;
		}

		public void SetItems(Array value)
		{
			items = value;
		}

		public override object Value3()
		{
			return GetItems();
		}

		public override void Value2(object value)
		{
			SetItems((Array)value);
		}

		public override VariantBase Clone()
		{
			ArrayValue copy = new ArrayValue();
			copy.SetItems(items);
			copy.SetFlags(GetFlags());
			return copy;
		}

		public override VariantBase AssignFrom(VariantBase other)
		{
			// Flags are copied before the kind is checked, so an unsupported kind has already
			// overwritten the flags when the exception is thrown.
			SetFlags(other.GetFlags());
			switch (other.GetKind())
			{
			case 7:
				SetItems((Array)((NintHolder)other).GetValue());
				break;
			case 9:
				SetItems(((ArrayValue)other).GetItems());
				break;
			default:
				throw new ArgumentOutOfRangeException();
			}
			return this;
		}
	}
}

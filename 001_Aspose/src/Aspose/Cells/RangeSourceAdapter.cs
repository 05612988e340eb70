/*
 * Wraps a field element. Open converts the element's maz value into a fixed-length byte array,
 * sized by KeyHelper.GetFieldSize, and returns it as a BigIntegerValue.
 */
namespace Aspose.Cells
{
	internal sealed class RangeSourceAdapter : WritableContent
	{
		private FieldElement2 field;

		public RangeSourceAdapter(FieldElement2 element)
		{
			field = element;
		}

		public FieldElement2 GetSourceRange()
		{
			return field;
		}

		public override BinaryObject Open()
		{
			int size = KeyHelper.GetFieldSize(field);
			return new BigIntegerValue(KeyHelper.ToFixedLengthBytes(field.maz(), size));
		}
	}
}

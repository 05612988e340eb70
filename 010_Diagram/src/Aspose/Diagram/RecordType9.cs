/*
 * Coded record whose code is always 9, read from bytes at an offset or created from an id, each
 * with a shape sheet lookup.
 */
namespace Aspose.Diagram
{
	internal sealed class RecordType9 : CodedRecord
	{
		public RecordType9(byte[] data, int offset, ShapeSheetLookup lookup) : base(data, offset, lookup)
		{
		}

		public RecordType9(int id, ShapeSheetLookup lookup) : base(id, lookup)
		{
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected override int GetCode2()
		{
			return 9;
		}
	}
}

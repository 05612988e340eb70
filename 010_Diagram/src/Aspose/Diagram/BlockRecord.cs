/*
 * Coded record built either from a byte array and offset or from an integer, plus a lookup, whose
 * GetCode2 override always returns 10.
 */
using Aspose.Diagram;

#pragma warning disable
namespace Aspose.Diagram
{
	internal sealed class BlockRecord : CodedRecord
	{
		public BlockRecord(byte[] byte_0, int int_0, ShapeSheetLookup bwf_0)
			: base(byte_0, int_0, bwf_0)
		{
		}

		public BlockRecord(int int_0, ShapeSheetLookup bwf_0)
			: base(int_0, bwf_0)
		{
		}

		protected override int GetCode2()
		{
			return 10;
		}
	}
}

/*
 * CodedRecord whose constructors pass straight to the base and whose GetCode2 always returns 17.
 */
using Aspose.Diagram;

	internal sealed class DataRecord : CodedRecord
	{

		public DataRecord(byte[] e, int f, ShapeSheetLookup i) : base(e, f, i)
		{

		}
		public DataRecord(int e, ShapeSheetLookup f) : base(e, f)
		{

		}

		protected override int GetCode2()
		{
		    return 17;
		}
    }

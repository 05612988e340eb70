/*
 * NamedStringRecord fixed to the name "NURBSTo" and code 0x40000097, built from bytes or empty.
 */
using Aspose.Diagram;

	internal sealed class ChunkRecord : NamedStringRecord
	{
		public ChunkRecord(byte[] e, int f) : base(e, f, "NURBSTo", 0x40000097)
		{

		}
        public ChunkRecord() : base("NURBSTo", 0x40000097)
		{
		}

	}

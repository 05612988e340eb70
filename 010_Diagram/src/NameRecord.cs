/*
 * LabeledRecord fixed to the name "N" and code 0x4009, built from bytes or empty.
 */
using Aspose.Diagram;

	internal sealed class NameRecord : LabeledRecord
	{
		public NameRecord(byte[] e, int f) : base(e, f, "N", 0x4009)
		{

		}
		public NameRecord() : base("N", 0x4009)
		{
		}

	}

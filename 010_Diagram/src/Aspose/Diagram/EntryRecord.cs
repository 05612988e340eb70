/*
 * Labeled record bound to one string-table label and code 16624, parsed from bytes at an offset or
 * created without data.
 */
namespace Aspose.Diagram
{
	internal sealed class EntryRecord : LabeledRecord
	{
		public EntryRecord(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231418449), 16624)
		{
		}

		public EntryRecord() : base(StringTable.GetString2(-231418449), 16624)
		{
		}
	}
}

/*
 * Labeled record with a fixed StringTable label and code 16583, created empty or read from bytes
 * at an offset.
 */
using System.Runtime.CompilerServices;

internal sealed class LineRecord : LabeledRecord
{
	public LineRecord(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231448469), 16583)
	{
	}
	public LineRecord() : base(StringTable.GetString2(-231448469), 16583)
	{
	}
}

/*
 * Labeled record with a fixed StringTable label and code 16576, built either empty or from bytes
 * at an offset; its record flags are always 123.
 */
using System.Runtime.CompilerServices;

internal sealed class ColorRecord : LabeledRecord
{
	public ColorRecord(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231448040), 16576)
	{
	}
	public ColorRecord() : base(StringTable.GetString2(-231448040), 16576)
	{
	}

	[SpecialName]
	protected override byte GetRecordFlags()
	{
			return 123;
	}
}

/*
 * String record with a fixed table name and code that reports record type 123. One constructor
 * parses the given bytes and size; the other takes no bytes.
 */
using Aspose.Diagram;

internal sealed class NamedRecord9 : NamedStringRecord
{
	public NamedRecord9(byte[] bytes, int size)
		: base(bytes, size, StringTable.GetString2(-231422131), 1073742070)
	{
	}

	public NamedRecord9()
		: base(StringTable.GetString2(-231422131), 1073742070)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override byte GetRecordType()
	{
		return 123;
	}
}

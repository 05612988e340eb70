/*
 * Named string record with a fixed StringTable name and code 1073742077, created empty or from
 * bytes at an offset; GetRecordType always returns 123.
 */
using System.Runtime.CompilerServices;

internal sealed class FillRecord2 : NamedStringRecord
{
	public FillRecord2(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231465544), 1073742077)
	{
	}
	public FillRecord2() : base(StringTable.GetString2(-231465544), 1073742077)
	{
	}

	[SpecialName]
	protected override byte GetRecordType()
	{
			return 123;
	}
}

/*
 * Named string record with a fixed name and type code, built either from bytes at an offset or
 * empty.
 */
using System.Xml.XPath;

internal sealed class FixedRecord6 : NamedStringRecord
{
	public FixedRecord6(byte[] data, int offset)
		: base(data, offset, StringTable.GetString2(-231454622), 1073741918)
	{
	}

	public FixedRecord6()
		: base(StringTable.GetString2(-231454622), 1073741918)
	{
	}
}

/*
 * Named string record with its own fixed name and type code, read from bytes at an offset or
 * created empty.
 */
using Aspose.Diagram;

using System.Xml.XPath;

internal sealed class PageRecord5 : NamedStringRecord
{
	public PageRecord5(byte[] data, int offset)
		: base(data, offset, StringTable.GetString2(-231465025), 1073741970)
	{
	}

	public PageRecord5()
		: base(StringTable.GetString2(-231465025), 1073741970)
	{
	}
}

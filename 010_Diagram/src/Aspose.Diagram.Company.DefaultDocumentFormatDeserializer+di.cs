/*
 * Text node type whose kind, name and code are all fixed by its constructor.
 */
using Aspose.Diagram;

using System.Xml.XPath;

internal sealed class LegacyColorReader : TextNodeBase
{
	public LegacyColorReader()
		: base(2, StringTable.GetString2(-231465694), (short)16607)
	{
	}
}

/*
 * A TtfTableBase that hands its table record data to the base class and also keeps the tag string
 * given to its constructor, which GetText returns.
 */
using Aspose.Font.TtfTables;

internal sealed class StringTtfTable : TtfTableBase
{
	protected string Text;

	internal StringTtfTable(string tag, TableRecord3 reader, uint offset, uint length, uint checksum)
		: base(reader, offset, length, checksum)
	{
		Text = tag;
	}

	public string GetText()
	{
		return Text;
	}
}

/*
 * Writes one tab stop of a Tab through an XmlStreamWriter: position, then alignment, then leader.
 */
using Aspose.Diagram;

internal sealed class TabWriter
{
    private Tab tab;

    private XmlStreamWriter writer;

    private AttributeWriter attributeWriter;

    internal TabWriter(Tab tab, XmlStreamWriter writer)
    {
        this.tab = tab;
        this.writer = writer;
        attributeWriter = new AttributeWriter(writer);
    }

    internal void WriteTab(int index)
    {
        WritePosition(index);
        WriteAlignment(index);
        WriteLeader();
    }

    internal void WritePosition(int index)
    {
        // The element name is a fixed prefix with the index appended, so index 2 yields that
        // prefix followed by 2.
        writer.WriteDoubleValueElement(StringTable.GetString2(-231412278) + index, tab.Position);
    }

    internal void WriteAlignment(int index)
    {
        // The alignment enum is written as its integer value together with its formula.
        writer.WriteFormulaElement(StringTable.GetString2(-231412263) + index, tab.Alignment.Ufe, (int)tab.Alignment.Value);
    }

    internal void WriteLeader()
    {
        // The leader element name has no index suffix.
        writer.WriteStrValueElement(StringTable.GetString2(-231412311), tab.Leader);
    }
}

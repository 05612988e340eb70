using Aspose.Diagram;

/// <summary>
/// Writes a group's six behavior cells as XML elements through the given writer, in the same order
/// ShapeFlagsRecord reads them. The two mode cells are written as formula elements carrying their
/// enum values as integers, and the four flags as boolean value elements.
/// </summary>
internal sealed class ShapeFlagsWriter
{
    private Group group;

    private XmlStreamWriter writer;

    internal ShapeFlagsWriter(Group group, XmlStreamWriter output)
    {
        this.group = group;
        writer = output;
    }

    internal void WriteAll()
    {
        WriteSelectMode();
        WriteDisplayMode();
        WriteIsDropTarget();
        WriteIsSnapTarget();
        WriteIsTextEditTarget();
        WriteDontMoveChildren();
    }

    internal void WriteSelectMode()
    {
        // The enum is written as its integer value alongside the cell's formula.
        writer.WriteFormulaElement("SelectMode", group.SelectMode.Ufe, (int)group.SelectMode.Value);
    }

    internal void WriteDisplayMode()
    {
        writer.WriteFormulaElement("DisplayMode", group.DisplayMode.Ufe, (int)group.DisplayMode.Value);
    }

    internal void WriteIsDropTarget()
    {
        writer.WriteBoolValueElement("IsDropTarget", group.IsDropTarget);
    }

    internal void WriteIsSnapTarget()
    {
        writer.WriteBoolValueElement("IsSnapTarget", group.IsSnapTarget);
    }

    internal void WriteIsTextEditTarget()
    {
        writer.WriteBoolValueElement("IsTextEditTarget", group.IsTextEditTarget);
    }

    internal void WriteDontMoveChildren()
    {
        writer.WriteBoolValueElement("DontMoveChildren", group.DontMoveChildren);
    }
}

/// <summary>
/// Plain holder for a sheet name, a cell area and reference text, with no logic.
/// </summary>
internal sealed class CellRangeDescriptor
{
    internal string SheetName;

    internal Aspose.Cells.CellArea CellArea;

    internal string ReferenceText;
}

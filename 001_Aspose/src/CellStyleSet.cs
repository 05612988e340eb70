/// <summary>
/// Plain holder for two text-and-style pairs, two indices, a header style and a ratio; it has no
/// behaviour.
/// </summary>
internal sealed class CellStyleSet
{
    internal string LeftText;
    internal Aspose.Cells.Style LeftStyle;
    internal string RightText;
    internal Aspose.Cells.Style RightStyle;
    internal int FirstIndex;
    internal int SecondIndex;
    internal Aspose.Cells.Style HeaderStyle;
    internal double Ratio;
    internal CellStyleSet()
    {
    }
}

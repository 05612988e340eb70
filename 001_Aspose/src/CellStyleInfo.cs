/*
 * Pairs an Aspose.Cells Style with three strings and three indexes that start at -1.
 */
using Aspose.Cells;

internal sealed class CellStyleInfo
{
    internal Style Style;

    internal string DisplayText;

    internal string SecondaryText;

    internal string ExtraText;

    internal int FirstIndex = -1;

    internal int SecondIndex = -1;

    internal int ThirdIndex = -1;
}

/*
 * Holds a line number and its source text as plain fields, with no logic.
 */
using Aspose.Cells.Utility;
using Aspose.Cells.Drawing;

internal sealed class ParseContext2
{
    internal int LineNumber;
    internal string SourceText;
}

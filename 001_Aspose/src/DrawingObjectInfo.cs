/*
 * Carries a drawing object's worksheet, type, position, size, text and shape; only the worksheet
 * is set at construction, and the other fields keep their defaults until assigned.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed class DrawingObjectInfo {
    [FieldFlag]
    internal Worksheet Sheet;

    internal MsoDrawingType DrawingType;

    internal double Left;

    internal double Top;

    internal double Width;

    internal double Height;

    internal string Text;

    [FieldFlag]
    internal Shape Shape;

    internal DrawingObjectInfo(Worksheet sheet) {
        Sheet = sheet;
    }
}

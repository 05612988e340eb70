/*
 * A formatted record that, when written, sets the bottom of the given layout metrics to its second
 * operand. It then stores a clone of those metrics on the geometry at its offset within the
 * owner's shape.
 */
using System;

internal sealed class ShapeRowRecord : FormattedRecord
{
    public ShapeRowRecord(byte[] e, int f, ShapeTextResolver i) : base(e, f, i)
    {
    }

    protected override System.String GetFormatTemplate()
    {
        return StringTable.GetString2(-231422014);
    }

    public override void WriteTo(LayoutMetrics2 path)
    {
        // Without an id, the shape lookup uses -1.
        WriteToIndex(-1, path);
    }

    public override void WriteToIndex(int id, LayoutMetrics2 path)
    {
        var shape = GetOwner().GetShape(id);
        // Nothing happens when the shape is missing or has no geometry at the record's offset.
        if (shape != null && shape.GetGeometries().Count > GetOffset())
        {
            path.SetBottom(GetSecondOperand());
            shape.GetGeometries()[GetOffset()].SetPath((LayoutMetrics2)path.Clone());
        }
    }

}

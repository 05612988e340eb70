/*
 * Wraps a Brush as an operator that appends itself to the execution context when processed and
 * reports success. Equality and hashing depend only on the brush, and Clone builds a new operator
 * around the same Brush reference.
 */
using System.Drawing;

internal sealed class BrushPaintOperator : CloneableBase
{
    private Brush brush;

    public BrushPaintOperator(Brush brush) : base(StringDecoder2.DecodeString(1581229589), false)
    {
        this.brush = brush;
    }

    public override bool Process(ExecutionContext context)
    {
        context.Append(this);
        return true;
    }

    public override string GetDescription()
    {
        return StringDecoder2.DecodeString(1581229609);
    }

    public Brush GetBrush()
    {
        return brush;
    }

    public override int GetHashCode()
    {
        return brush.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        // Two operators match when their brushes are equal, regardless of base-class state.
        return obj is BrushPaintOperator other && brush.Equals(other.GetBrush());
    }

    public override object Clone()
    {
        return new BrushPaintOperator(brush);
    }

    public override string GetSummary()
    {
        return ToString();
    }

    public override string ToString()
    {
        return StringDecoder2.DecodeString(1581229625) + brush?.ToString();
    }
}

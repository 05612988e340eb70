/*
 * Exposes the X, Y, X1 and Y1 coordinates of a LineSegment as four read-write properties. Getters
 * box the float and pass it to dvgx. Setters take the incoming value through aabt and convert it
 * with Convert.ChangeType before assigning it.
 */
using System;

internal sealed class LineSegmentBinding : BindingBase<LineSegment>
{
    public LineSegmentBinding(BindingContext context) : base(context)
    {
    }

    public override string GetElementName()
    {
        return StringTable.xmu(1666236320);
    }

    public override string GetNamespaceUri()
    {
        return StringTable.xmu(1666236039);
    }

    protected override void RegisterMembers(BindingRegistry<LineSegment>.Registrar registrar)
    {
        // Each property passes ValueKind.ReadWrite together with both a getter and a setter.
        registrar.dvhb(StringTable.xmu(1666484827), ValueKind.ReadWrite, new Func<LineSegment, ResultValue>(GetX), new Action<LineSegment, ResultValue>(SetX));
        registrar.dvhb(StringTable.xmu(1666484854), ValueKind.ReadWrite, new Func<LineSegment, ResultValue>(GetY), new Action<LineSegment, ResultValue>(SetY));
        registrar.dvhb(StringTable.xmu(1666238459), ValueKind.ReadWrite, new Func<LineSegment, ResultValue>(GetX1), new Action<LineSegment, ResultValue>(SetX1));
        registrar.dvhb(StringTable.xmu(1666238338), ValueKind.ReadWrite, new Func<LineSegment, ResultValue>(GetY1), new Action<LineSegment, ResultValue>(SetY1));
    }

    private ResultValue GetX(LineSegment segment)
    {
        return dvgx((object) segment.X);
    }

    private void SetX(LineSegment segment, ResultValue value)
    {
        // Convert.ChangeType accepts any IConvertible, so an int 3 becomes 3f and a string such as
        // "2.5" is parsed with the current culture. A null value throws InvalidCastException. Y,
        // X1 and Y1 use this same conversion.
        segment.X = (float) Convert.ChangeType(value.aabt(), typeof(float));
    }

    private ResultValue GetY(LineSegment segment)
    {
        return dvgx((object) segment.Y);
    }

    private void SetY(LineSegment segment, ResultValue value)
    {
        segment.Y = (float) Convert.ChangeType(value.aabt(), typeof(float));
    }

    private ResultValue GetX1(LineSegment segment)
    {
        return dvgx((object) segment.X1);
    }

    private void SetX1(LineSegment segment, ResultValue value)
    {
        segment.X1 = (float) Convert.ChangeType(value.aabt(), typeof(float));
    }

    private ResultValue GetY1(LineSegment segment)
    {
        return dvgx((object) segment.Y1);
    }

    private void SetY1(LineSegment segment, ResultValue value)
    {
        segment.Y1 = (float) Convert.ChangeType(value.aabt(), typeof(float));
    }
}

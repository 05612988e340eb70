/*
 * Holds three coordinate pairs as numeric values and moves them between a content stream and a
 * drawing path. The constructor converts doubles with PdfObjectFactory.eiru, and SetItems reads
 * parsed operands by position. WriteBody emits them in the order X1, Y1, X2, Y2, X3, Y3, and
 * RunCore hands the same six values, in that order, to the visitor's current path.
 */
using DraneZo;

internal sealed partial class CurveSegment
    : ContentOperatorBase2
{
    private INumericValue x1;
    private INumericValue y1;
    private INumericValue x2;
    private INumericValue y2;
    private INumericValue x3;
    private INumericValue y3;

    /// <summary>
    /// Chains to the parameterless constructor first, then wraps each double as a numeric value.
    /// </summary>
    public CurveSegment(double x1, double y1, double x2, double y2, double x3, double y3)
        : this()
    {
        SetX1(PdfObjectFactory.eiru(x1));
        SetY1(PdfObjectFactory.eiru(y1));
        SetX2(PdfObjectFactory.eiru(x2));
        SetY2(PdfObjectFactory.eiru(y2));
        SetX3(PdfObjectFactory.eiru(x3));
        SetY3(PdfObjectFactory.eiru(y3));
    }

    public INumericValue X1()
    {
        CurveSegment 
            segment = this;
        INumericValue 
            value = segment.x1;
        return value;
    }

    private void SetX1(INumericValue value)
    {
        x1 = value;
    }

    public INumericValue Y1()
    {
        CurveSegment 
            segment = this;
        INumericValue 
            value = segment.y1;
        return value;
    }

    private void SetY1(INumericValue value)
    {
        y1 = value;
    }

    public INumericValue X2()
    {
        CurveSegment 
            segment = this;
        INumericValue 
            value = segment.x2;
        return value;
    }

    private void SetX2(INumericValue value)
    {
        x2 = value;
    }

    public INumericValue Y2()
    {
        CurveSegment 
            segment = this;
        INumericValue 
            value = segment.y2;
        return value;
    }

    private void SetY2(INumericValue value)
    {
        y2 = value;
    }

    public INumericValue X3()
    {
        CurveSegment 
            segment = this;
        INumericValue 
            value = segment.x3;
        return value;
    }

    private void SetX3(INumericValue value)
    {
        x3 = value;
    }

    public INumericValue Y3()
    {
        CurveSegment 
            segment = this;
        INumericValue 
            value = segment.y3;
        return value;
    }

    private void SetY3(INumericValue value)
    {
        y3 = value;
    }

    protected override void WriteBody(ContentWriter writer)
    {
        WriteItem(writer, X1());
        WriteItem(writer, Y1());
        WriteItem(writer, X2());
        WriteItem(writer, Y2());
        WriteItem(writer, X3());
        WriteItem(writer, Y3());
    }

    /// <summary>
    /// Each operand that is present is stored by position through GetFilter(). With four items,
    /// only X1 through Y2 change, and X3 and Y3 keep their earlier values. Any count other than
    /// six, more or fewer, clears isActive, and items past the sixth are ignored.
    /// </summary>
    public override void SetItems(System.Collections.Generic.List<IPdfObject> items)
    {
        if (items.Count > 0)
            SetX1(items[0].GetFilter());
        if (items.Count > 1)
            SetY1(items[1].GetFilter());
        if (items.Count > 2)
            SetX2(items[2].GetFilter());
        if (items.Count > 3)
            SetY2(items[3].GetFilter());
        if (items.Count > 4)
            SetX3(items[4].GetFilter());
        if (items.Count > 5)
            SetY3(items[5].GetFilter());
        if (items.Count != 6)
            isActive = false;
    }

    protected override void RunCore(OperatorVisitor visitor)
    {
        IGraphicsPath 
            path = visitor.exou().__n0ff8f6b0d6a16ee22e0dec11();
        // RunCore needs a current path; without one it throws InvalidOperationException instead of
        // drawing.
        if (path == null)
            throw new System.InvalidOperationException();
        // Each coordinate is converted through the same member before the call, and the argument
        // order matches WriteBody.
        path.SetTransform(X1().__n56dbce0138b36395d6a0c16c(), Y1().__n56dbce0138b36395d6a0c16c(), X2().__n56dbce0138b36395d6a0c16c(), Y2().__n56dbce0138b36395d6a0c16c(), X3().__n56dbce0138b36395d6a0c16c(), Y3().__n56dbce0138b36395d6a0c16c());
    }

    /// <summary>
    /// Pairs the given index with this segment in a CurveTo.
    /// </summary>
    public override DraneZo.Operator __n71e9871cade7e3989f6eb91e(int index)
    {
        return new DraneZo.Operators.CurveTo(index, this);
    }
}

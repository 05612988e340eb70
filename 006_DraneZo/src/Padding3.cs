/*
 * Keeps four numbers in a four-element array node, with indexes 0 to 3 holding left, top, right
 * and bottom; getters read an element's numeric value and setters write it through SetPrecision.
 * The indexed accessors need those elements to exist, so both constructors start by adding four
 * zero numbers.
 */
using System.Collections;
using System.Collections.Generic;

sealed class Padding3 : JsonArrayNode, IAxisRange, IMutableNodeList, IStreamObject, IEnumerable<IStreamObject>, IEnumerable, DocumentContext
{
    public double GetLeft()
    {
        return this[0].GetSm().DoubleValue();
    }

    public void SetLeft(double value)
    {
        this[0].GetSm().SetPrecision(value);
    }

    public double GetTop()
    {
        // When element 1 HasSdl, top is read from the first entry of its snapshot instead of from
        // element 1's own number.
        if (this[1].HasSdl())
        {
            return this[1].GetSdl().GetSnapshot()[0].GetSm().DoubleValue();
        }
        return this[1].GetSm().DoubleValue();
    }

    public void SetTop(double value)
    {
        this[1].GetSm().SetPrecision(value);
    }

    public double GetRight()
    {
        return this[2].GetSm().DoubleValue();
    }

    public void SetRight(double value)
    {
        this[2].GetSm().SetPrecision(value);
    }

    public double GetBottom()
    {
        return this[3].GetSm().DoubleValue();
    }

    public void SetBottom(double value)
    {
        this[3].GetSm().SetPrecision(value);
    }

    internal Padding3(DocumentContext context)
        : base(context)
    {
        AddRange([PdfObjectFactory.CreateNumber(0), PdfObjectFactory.CreateNumber(0), PdfObjectFactory.CreateNumber(0), PdfObjectFactory.CreateNumber(0)]);
    }

    internal Padding3(DocumentContext context, double left, double top, double right, double bottom)
        : this(context)
    {
        SetLeft(left);
        SetTop(top);
        SetRight(right);
        SetBottom(bottom);
    }
}

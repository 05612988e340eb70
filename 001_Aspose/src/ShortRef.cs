/*
 * Holds a double as a VariantBase of kind 8, with boxed get and set, cloning, and conversion from
 * the other variant kinds listed in AssignFrom.
 */
using System;

internal sealed class ShortRef : VariantBase
{
    private double number;

    /// <summary>
    /// The kind code 8 passed to the base is the one AssignFrom's case 8 casts back to ShortRef.
    /// </summary>
    public ShortRef()
        : base(8)
    {
    }

    public double GetNumber()
    {
        return this.number;
    }

    public void SetNumber(double value)
    {
        this.number = value;
    }

    public override object Value3()
    {
        return this.GetNumber();
    }

    public override void Value2(object value)
    {
        this.SetNumber(Convert.ToDouble(value));
    }

    /// <summary>
    /// Copies both the number and the agxa value into a new instance.
    /// </summary>
    public override VariantBase Clone()
    {
        ShortRef copy = new ShortRef();
        copy.SetNumber(this.number);
        copy.agxb(this.agxa());
        return copy;
    }

    /// <summary>
    /// Copies agxa first, then converts the source's value according to its kind code, with each
    /// case casting to its matching type. An unknown code throws ArgumentOutOfRangeException after
    /// agxb has already been set, so a failed call still changes this instance.
    /// </summary>
    public override VariantBase AssignFrom(VariantBase source)
    {
        this.agxb(source.agxa());
        switch (source.agwz())
        {
            case 8:
                this.SetNumber(((ShortRef)source).GetNumber());
                break;
            case 22:
                this.SetNumber((double)((LongRef)source).GetValue());
                break;
            case 12:
                this.SetNumber((double)((CellIndex)source).bcos());
                break;
            case 26:
                this.SetNumber((double)((Int16Value)source).GetValue());
                break;
            case 1:
                this.SetNumber((double)((ByteFlag)source).aqws());
                break;
            case 13:
                this.SetNumber((double)((ByteCount)source).bjut());
                break;
            case 17:
                this.SetNumber((double)((ColorIndex)source).GetValue());
                break;
            case 16:
                this.SetNumber((double)((UInt16Variant)source).GetWord());
                break;
            case 3:
                this.SetNumber((double)((LongValue)source).Number());
                break;
            case 14:
                this.SetNumber((double)((LongCount)source).butu());
                break;
            case 7:
                this.SetNumber((double)((NintHolder)source).GetValue());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}

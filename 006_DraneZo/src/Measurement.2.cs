/*
 * A measurement holding a numeric value with a unit. Its arithmetic and comparisons are delegated
 * to CssCalcHelper.Arithmetic, and its unit conversions share one static Converter3. The
 * constructor applies the base's change arguments right after the base constructor runs.
 */
using System;
using System.Text;

[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.High)]
internal sealed class Measurement : NumericTypeBase
{
    internal Measurement(double a, Unit b) : base(a, b)
    {
        Restore(GetChangeArgs());
    }

    /// <summary>
    /// Shared by Convert and by the + and - operators.
    /// </summary>
    private static readonly Converter3 converter = new Converter3();

    internal void Restore(UnitConverter4.ChangeArgs a)
    {
        ApplyChangeArgs(a);
    }

    protected override double Convert(double a, Unit b, Unit c)
    {
        Converter3 d = converter;
        double e = a;
        Unit f = b;
        Unit g = c;
        double h = d.Convert(e, f, g);
        return h;
    }

    /// <summary>
    /// The helper's sum is treated as being in the left operand's base unit and converted back, so
    /// the result always carries a's unit, whatever b's unit is.
    /// </summary>
    public static Measurement operator +(Measurement a, Measurement b)
    {
        double c = CssCalcHelper.Arithmetic.Add(a, b);
        c = converter.Convert(c, a.GetUnit().GetBaseUnit(), a.GetUnit());
        return new Measurement(c, a.GetUnit());
    }

    /// <summary>
    /// Works like + for subtraction, so the result is in a's unit.
    /// </summary>
    public static Measurement operator -(Measurement a, Measurement b)
    {
        double c = CssCalcHelper.Arithmetic.Subtract(a, b);
        c = converter.Convert(c, a.GetUnit().GetBaseUnit(), a.GetUnit());
        return new Measurement(c, a.GetUnit());
    }

    public static bool operator <(Measurement a, Measurement b)
    {
        Measurement c = a;
        Measurement d = b;
        bool e = CssCalcHelper.Arithmetic.Less(c, d);
        return e;
    }

    public static bool operator >(Measurement a, Measurement b)
    {
        Measurement c = a;
        Measurement d = b;
        bool e = CssCalcHelper.Arithmetic.Greater(c, d);
        return e;
    }

    public static bool operator <=(Measurement a, Measurement b)
    {
        Measurement c = a;
        Measurement d = b;
        bool e = CssCalcHelper.Arithmetic.LessOrEqual(c, d);
        return e;
    }

    public static bool operator >=(Measurement a, Measurement b)
    {
        Measurement c = a;
        Measurement d = b;
        bool e = CssCalcHelper.Arithmetic.GreaterOrEqual(c, d);
        return e;
    }

    /// <summary>
    /// Two references to the same object, including two nulls, are equal, and a null left operand
    /// against any other value is unequal. Otherwise a's Equals decides, with b viewed as
    /// UnitConverter4.
    /// </summary>
    public static bool operator ==(Measurement a, Measurement b)
    {
        Measurement c = a;
        Measurement d = b;
        if ((object)c == (object)d)
        {
            return true;
        }

        Measurement e = a;
        if ((object)e == null)
        {
            return false;
        }

        return a.Equals((UnitConverter4)b);
    }

    /// <summary>
    /// Defined through ==, so the two operators always agree.
    /// </summary>
    public static bool operator !=(Measurement a, Measurement b)
    {
        Measurement c = a;
        Measurement d = b;
        bool e = !(c == d);
        return e;
    }
}

/*
 * Collects small helper types that share no state: a measure whose arithmetic and comparison
 * operators hand both operands to Quantity2.QuantityOps and wrap the result, a wrapper that checks
 * a CSS value's kind before casting it, a writer for 16.16 fixed-point numbers, an RGB byte triple
 * indexed 0 to 2, factories for layout rules, a text holder that turns its content into a color,
 * and a few one-method overrides. Each type works on its own fields or its base class, and none
 * calls another type in this file.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed partial class Measure2 : Quantity2
{
    /// <summary>
    /// Any conversion routed through this override fails with NotSupportedException and an empty
    /// message.
    /// </summary>
    protected override double ConvertValue(double a, TagKind b, TagKind c)
    {
        throw new NotSupportedException(string.Empty);
    }

    internal void InitializeFrom(Measurement.ValueHolder a)
    {
        Initialize(a);
    }

    /// <summary>
    /// Converts b into unit a and takes this measure's amount as a percent of it; for example, if b
    /// converts to 200 and GetAmount returns 15, the result is 200 * 15 / 100 = 30.
    /// </summary>
    public double ComputePercentage(TagKind a, Amount b)
    {
        double c = b.ConvertTo(a);
        return c * GetAmount() / 100.0;
    }
    public static Measure2 operator +(Measure2 a, Measure2 b)
    {
        Measure2 c = a;
        Measure2 d = b;
        return new Measure2(Quantity2.QuantityOps.Add(c, d));
    }
    public static Measure2 operator -(Measure2 a, Measure2 b)
    {
        Measure2 c = a;
        Measure2 d = b;
        return new Measure2(Quantity2.QuantityOps.Subtract(c, d));
    }
    public static bool operator <(Measure2 a, Measure2 b)
    {
        Measure2 c = a;
        Measure2 d = b;
        return Quantity2.QuantityOps.Less(c, d);
    }
    public static bool operator >(Measure2 a, Measure2 b)
    {
        Measure2 c = a;
        Measure2 d = b;
        return Quantity2.QuantityOps.Greater(c, d);
    }
    public static bool operator <=(Measure2 a, Measure2 b)
    {
        Measure2 c = a;
        Measure2 d = b;
        return Quantity2.QuantityOps.LessOrEqual(c, d);
    }
    public static bool operator >=(Measure2 a, Measure2 b)
    {
        Measure2 c = a;
        Measure2 d = b;
        return Quantity2.QuantityOps.GreaterOrEqual(c, d);
    }
    /// <summary>
    /// Two null operands match on the reference check and return true; a null left operand alone
    /// returns false; a null right operand is passed on to Equals.
    /// </summary>
    public static bool operator ==(Measure2 a, Measure2 b)
    {
        Measure2 c = a;
        Measure2 d = b;
        if (ReferenceEquals(c, d)) return true;
        if (ReferenceEquals(c, null)) return false;
        return c.Equals(d);
    }
    /// <summary>
    /// Defined as the negation of the == operator above, so the two operators always give opposite
    /// answers, including for nulls.
    /// </summary>
    public static bool operator !=(Measure2 a, Measure2 b)
    {
        Measure2 c = a;
        Measure2 d = b;
        return !(c == d);
    }
}
internal static class CaseInsensitiveDictionaryFactory<T>
{
    /// <summary>
    /// OrdinalIgnoreCase compares keys without regard to culture, so "Key" and "KEY" name the same
    /// entry, and adding both with Add throws ArgumentException.
    /// </summary>
    public static IDictionary<string, T> CreateCaseInsensitive()
    {
        return new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);
    }
}
internal sealed class HexValueHolder : StreamReaderBase
{
    private int parsedValue;
    /// <summary>
    /// Reads the stream through ReaderStream.ReadScaled with 16 and caches the result; ReadValue
    /// returns this cached number, which stays 0 until Flush has run.
    /// </summary>
    public override void Flush()
    {
        parsedValue = ReaderStream.ReadScaled(GetStream(), 16);
    }
    /// <summary>
    /// Returns the constant 2, whatever the stream holds.
    /// </summary>
    public override int ReadCount()
    {
        return 2;
    }
    public int ReadValue()
    {
        HexValueHolder a = this;
        int b = a.parsedValue;
        return b;
    }
}
/// <summary>
/// Each Is method checks CSSValueType before casting, so those checks never throw an invalid cast;
/// the Get and As accessors cast with no check, so a caller must first confirm the kind with the
/// matching Is method, or an InvalidCastException follows. A null value passed to the constructor
/// makes every member throw NullReferenceException.
/// </summary>
internal abstract class CssValueWrapper
{
    private CssValue3 cssValue;

    protected CssValueWrapper(CssValue3 a)
    {
        cssValue = a;
    }

    public override string ToString()
    {
        CssValueWrapper a = this;
        string b = a.GetCssValue().CSSText;
        return b;
    }

    /// <summary>
    /// True only when the type is Custom and the object is in fact a FunctionValue; a Custom value
    /// of any other class gives false.
    /// </summary>
    protected bool IsFunctionValue()
    {
        CssValueWrapper b = this;
        if (b.GetCssValue().CSSValueType != CssValueType.Custom)
        {
            return false;
        }
        else
        {
            return (b.GetCssValue() as FunctionValue) != null;
        }
    }

    protected bool IsStringPrimitive()
    {
        CssValueWrapper b = this;
        if (b.GetCssValue().CSSValueType != CssValueType.PrimitiveValue)
        {
            return false;
        }
        else
        {
            return ((CssPrimitiveValue)b.GetCssValue()).PrimitiveType == CssPrimitiveType.String;
        }
    }

    /// <summary>
    /// Accepts two primitive kinds, String and Uri, and returns false for every non-primitive value
    /// before any cast is made.
    /// </summary>
    protected bool IsStringOrUriPrimitive()
    {
        CssValueWrapper b = this;
        if (b.GetCssValue().CSSValueType != CssValueType.PrimitiveValue)
        {
            return false;
        }
        else if (((CssPrimitiveValue)b.GetCssValue()).PrimitiveType == CssPrimitiveType.String)
        {
            return true;
        }
        else
        {
            return ((CssPrimitiveValue)b.GetCssValue()).PrimitiveType == CssPrimitiveType.Uri;
        }
    }

    protected bool IsSpecialPrimitive()
    {
        CssValueWrapper b = this;
        if (b.GetCssValue().CSSValueType != CssValueType.PrimitiveValue)
        {
            return false;
        }
        else
        {
            return ((CssPrimitiveValue)b.GetCssValue()).PrimitiveType == CssPrimitiveType.Counter;
        }
    }

    protected bool IsListValue()
    {
        CssValueWrapper b = this;
        return b.GetCssValue().CSSValueType == CssValueType.ValueList;
    }

    public CssValue3 GetCssValue()
    {
        CssValueWrapper a = this;
        CssValue3 b = a.cssValue;
        return b;
    }
    /// <summary>
    /// Precondition: the value must be a CssPrimitiveValue, for example after IsStringPrimitive
    /// returned true.
    /// </summary>
    internal string GetPrimitiveString()
    {
        string b = ((CssPrimitiveValue)GetCssValue()).GetStringValue();
        return b;
    }

    internal CssLength3 AsSpecificValue()
    {
        CssLength3 b = (CssLength3)GetCssValue();
        return b;
    }

    internal RgbColor4 GetPrimitiveResource()
    {
        RgbColor4 b = ((CssPrimitiveValue)GetCssValue()).GetRGBColorValue();
        return b;
    }
}
/// <summary>
/// The raw integer is read as 16.16 fixed point, so the written text is rawValue / 65536.
/// </summary>
internal sealed class FixedPointValue : ITransformable
{
    private readonly int rawValue;
    internal FixedPointValue(int a)
    {
        FixedPointValue b = this;
        rawValue = a;
    }
    internal int GetRawValue()
    {
        FixedPointValue a = this;
        int b = a.rawValue;
        return b;
    }
    /// <summary>
    /// When b is true the number is wrapped in braces; for example, raw 98304 gives 1.5 and is
    /// written as "{1.5}". Appending a float uses the current culture, so a comma decimal separator
    /// is turned into a dot before the text is written.
    /// </summary>
    internal override void Write(OutputWriter a, bool b)
    {
        FixedPointValue c = this;
        StringBuilder d = new StringBuilder();
        StringBuilder e = d;
        bool f = b;
        bool g = f;
        if (g)
        {
            StringBuilder h = e;
            h.Append('{');
        }
        StringBuilder i = e;
        i.Append(c.rawValue / 65536f);
        bool j = b;
        bool k = j;
        if (k)
        {
            StringBuilder l = e;
            l.Append('}');
        }
        OutputWriter m = a;
        string n = e.ToString();
        n = n.Replace(',', '.');
        m.WriteText(n);
    }
}
internal sealed class StyleApplier : GuardedOperation
{
    /// <summary>
    /// Expects the context to be a TextValue6: any other type makes the as-cast yield null, and the
    /// GetText call then throws NullReferenceException.
    /// </summary>
    protected override void Execute()
    {
        TextValue6 a = GetContext() as TextValue6;
        GetState().SetText(a.GetText());
    }
}
/// <summary>
/// Because this is a struct, a set through the indexer changes only the variable it is called on,
/// not copies made earlier.
/// </summary>
internal struct RgbColor5
{
    private byte red;
    private byte green;
    private byte blue;

    public RgbColor5(byte a, byte b, byte c)
    {
        this.red = a;
        this.green = b;
        this.blue = c;
    }
    /// <summary>
    /// Index 0 is red, 1 is green and 2 is blue; any other index, negatives included, throws
    /// IndexOutOfRangeException for both get and set.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("hrfc")]
    public byte this[int a]
    {
        get
        {
            RgbColor5 b = this;
            switch (a)
            {
                case 0:
                    RgbColor5 c = b;
                    byte d = c.red;
                    return d;
                case 1:
                    RgbColor5 e = b;
                    byte f = e.green;
                    return f;
                case 2:
                    return b.blue;
                default:
                    throw new IndexOutOfRangeException();
            }
        }
        set
        {
            switch (a)
            {
                case 0:
                    red = value;
                    return;
                case 1:
                    green = value;
                    return;
                case 2:
                    blue = value;
                    return;
                default:
                    throw new IndexOutOfRangeException();
            }
        }
    }
}
internal sealed partial class LayoutRule : ItemEventArgs
{
    private int priority;
    /// <summary>
    /// Flag b picks the Enabled or Disabled node kind for the base class; c becomes the order, e
    /// the target and d the priority that GetPriority returns.
    /// </summary>
    internal LayoutRule(string a, bool b, int c, int d, StyleOrigin e)
        : base(a, b ? NodeKind11.Enabled : NodeKind11.Disabled)
    {
        LayoutRule f = this;
        f.SetOrder(c);
        f.SetTarget(e);
        f.priority = d;
    }

    /// <summary>
    /// Builds a Ranged rule, sets its name and target, then stores c as the offset and d as the
    /// length, both as 64-bit values.
    /// </summary>
    internal static LayoutRule CreateRanged(string a, StyleOrigin b, long c, long d)
    {
        string e = a;
        LayoutRule f = new LayoutRule(e, NodeKind11.Ranged);
        string g = a;
        LayoutRule h = f;
        h.SetName(g);
        StyleOrigin i = b;
        LayoutRule j = f;
        j.SetTarget(i);
        f.SetOffset(c);
        f.SetLength(d);
        return f;
    }

    internal static LayoutRule CreateBasic(string a)
    {
        string b = a;
        LayoutRule c = new LayoutRule(b, NodeKind11.Basic);
        return c;
    }

    internal static LayoutRule CreateNamed(string a)
    {
        string b = a;
        LayoutRule c = new LayoutRule(b, NodeKind11.Named);
        return c;
    }

    internal int GetPriority()
    {
        LayoutRule a = this;
        int b = a.priority;
        return b;
    }
}
internal sealed class TextValue8 : StepChainTransform
{
    private string content;
    private string title;

    /// <summary>
    /// Empty content yields Transparent with no parsing; any other text, even whitespace, is handed
    /// to SolidColorPaint.ParseColor.
    /// </summary>
    protected override ColorValue9 CreateTransform(DataSource a)
    {
        TextValue8 b = this;
        if (b.GetContent().Length == 0)
        {
            return ColorValue9.Transparent;
        }
        else
        {
            return SolidColorPaint.ParseColor(b.GetContent());
        }
    }
    /// <summary>
    /// Copies title and content through the getters, so a null field comes across as an empty
    /// string, and then copies the step chain into the new object with CopyStepsTo.
    /// </summary>
    public override IPathSegments Duplicate()
    {
        TextValue8 a = this;
        TextValue8 b = new TextValue8();
        TextValue8 c = b;
        TextValue8 d = a;
        string e = d.GetTitle();
        c.SetTitle(e);
        TextValue8 f = b;
        TextValue8 g = a;
        string h = g.GetContent();
        f.SetContent(h);
        TextValue8 i = a;
        i.CopyStepsTo(b);
        return b;
    }
    /// <summary>
    /// Lazily replaces a null title with an empty string, so callers never receive null, even after
    /// SetTitle(null).
    /// </summary>
    public string GetTitle()
    {
        TextValue8 a = this;
        if (a.title == null)
        {
            a.title = string.Empty;
        }
        return a.title;
    }

    public void SetTitle(string a)
    {
        TextValue8 b = this;
        b.title = a;
    }

    /// <summary>
    /// Same lazy null-to-empty rule as GetTitle; CreateTransform depends on this when it reads
    /// Length.
    /// </summary>
    public string GetContent()
    {
        TextValue8 a = this;
        if (a.content == null)
        {
            a.content = string.Empty;
        }
        return a.content;
    }

    public void SetContent(string a)
    {
        TextValue8 b = this;
        b.content = a;
    }
}
internal sealed class NamespaceRule2 : NumberFormatterBase
{
    public override string GetKey()
    {
        return StringDecoder2.GetString(1580636868);
    }
    /// <summary>
    /// Gives weight 0 for every input, null included.
    /// </summary>
    public override int GetWeight(string a)
    {
        return 0;
    }

    /// <summary>
    /// Its only effect on the context is a call to Restore.
    /// </summary>
    public override void Accept(IGraphicsContext3 a)
    {
        a.Restore();
    }
    public override string ToString()
    {
        return (NumberFormatterBase.DefaultLabel + GetKey());
    }
}
internal class LabeledShape : LayoutItem4
{
    public string Label;

    /// <summary>
    /// The base constructor gets the arguments reordered as (a, f, b, c, d), and f is also stored
    /// in Spacing after the base has run.
    /// </summary>
    public LabeledShape(SessionOptions a, float b, float c, float d, string e, int f)
        : base(a, f, b, c, d)
    {
        this.Label = e;
        Spacing = f;
    }

    public virtual string GetLabel()
    {
        LabeledShape a = this;
        string b = a.Label;
        return b;
    }
}

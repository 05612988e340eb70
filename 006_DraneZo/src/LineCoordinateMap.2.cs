/*
 * Exposes six float coordinates of a LineElement to script, X, Y, X1, Y1, X2 and Y2, all readable
 * and writable. Each getter wraps its property with base.cxub. Each setter converts the script
 * value's apuz() result to float with Convert.ChangeType before storing it, so every write goes
 * through the same conversion rules.
 */
using System;

internal sealed class LineCoordinateMap : ElementBinding<LineElement>
{
    public LineCoordinateMap(BindingContext context)
        : base(context)
    {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string PrimaryName()
    {
        return StringTable.zlf(-880899906);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string SecondaryName()
    {
        return StringTable.zlf(-880900055);
    }

    /// <summary>
    /// Each name is paired with a getter and a setter for the same property. Pairing one delegate
    /// with the wrong name would cross-wire two coordinates.
    /// </summary>
    protected override void RegisterMembers(AttributeRegistry<LineElement>.Builder builder)
    {
        builder.cxuh(StringTable.zlf(-881148683), MemberKind.ReadWrite, new System.Func<LineElement, ScriptValue2>(this.GetX), new System.Action<LineElement, ScriptValue2>(this.SetX));
        builder.cxuh(StringTable.zlf(-881148712), MemberKind.ReadWrite, new System.Func<LineElement, ScriptValue2>(this.GetY), new System.Action<LineElement, ScriptValue2>(this.SetY));
        builder.cxuh(StringTable.zlf(-880873131), MemberKind.ReadWrite, new System.Func<LineElement, ScriptValue2>(this.GetX1), new System.Action<LineElement, ScriptValue2>(this.SetX1));
        builder.cxuh(StringTable.zlf(-880873172), MemberKind.ReadWrite, new System.Func<LineElement, ScriptValue2>(this.GetY1), new System.Action<LineElement, ScriptValue2>(this.SetY1));
        builder.cxuh(StringTable.zlf(-881143517), MemberKind.ReadWrite, new System.Func<LineElement, ScriptValue2>(this.GetX2), new System.Action<LineElement, ScriptValue2>(this.SetX2));
        builder.cxuh(StringTable.zlf(-880873177), MemberKind.ReadWrite, new System.Func<LineElement, ScriptValue2>(this.GetY2), new System.Action<LineElement, ScriptValue2>(this.SetY2));
    }

    /// <summary>
    /// Reads back the stored float, so script sees the narrowed value rather than what it wrote:
    /// writing 0.1 and reading it again gives about 0.100000001.
    /// </summary>
    private ScriptValue2 GetX(LineElement element)
    {
        return base.cxub(element.X);
    }

    /// <summary>
    /// Convert.ChangeType narrows to float, so 0.1 is stored as about 0.100000001, and true becomes
    /// 1. A null value throws InvalidCastException. Strings are parsed with the current culture, so
    /// "1.5" can throw FormatException where the decimal separator is a comma.
    /// </summary>
    private void SetX(LineElement element, ScriptValue2 value)
    {
        element.X = (float)System.Convert.ChangeType(value.apuz(), typeof(float));
    }

    private ScriptValue2 GetY(LineElement element)
    {
        return base.cxub(element.Y);
    }

    private void SetY(LineElement element, ScriptValue2 value)
    {
        element.Y = (float)System.Convert.ChangeType(value.apuz(), typeof(float));
    }

    private ScriptValue2 GetX1(LineElement element)
    {
        return base.cxub(element.X1);
    }

    private void SetX1(LineElement element, ScriptValue2 value)
    {
        element.X1 = (float)System.Convert.ChangeType(value.apuz(), typeof(float));
    }

    private ScriptValue2 GetY1(LineElement element)
    {
        return base.cxub(element.Y1);
    }

    private void SetY1(LineElement element, ScriptValue2 value)
    {
        element.Y1 = (float)System.Convert.ChangeType(value.apuz(), typeof(float));
    }

    private ScriptValue2 GetX2(LineElement element)
    {
        return base.cxub(element.X2);
    }

    private void SetX2(LineElement element, ScriptValue2 value)
    {
        element.X2 = (float)System.Convert.ChangeType(value.apuz(), typeof(float));
    }

    private ScriptValue2 GetY2(LineElement element)
    {
        return base.cxub(element.Y2);
    }

    private void SetY2(LineElement element, ScriptValue2 value)
    {
        element.Y2 = (float)System.Convert.ChangeType(value.apuz(), typeof(float));
    }
}

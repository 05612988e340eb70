/// <summary>
/// Wraps a string as a formula value of kind String whose string and object values are the text
/// itself. CopyFlagsFrom and IsEqualTo cast the other value to StringValue, throwing for other
/// types, and compare text ordinally.
/// </summary>
internal sealed class StringValue : FormulaValue3
{
    internal string text;

    internal StringValue(string text)
    {
        this.text = text;
    }

    internal override ValueKind7 GetKind()
    {
        return ValueKind7.String;
    }

    internal override string GetStringValue()
    {
        return text;
    }

    internal override object GetObjectValue(bool raw)
    {
        return text;
    }

    internal override void CopyFlagsFrom(FormulaValue3 other)
    {
        base.CopyFlagsFrom(other);
        text = ((StringValue)other).text;
    }

    internal override bool IsEqualTo(FormulaValue3 other)
    {
        return base.IsEqualTo(other) && text == ((StringValue)other).text;
    }
}

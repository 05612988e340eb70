/// <summary>
/// Stores an integer attribute value parsed from text and formats it back with the invariant
/// culture. int.Parse throws on text that is not an integer. The method reports true only when the
/// stored value was null or differed, and reports false when it leaves the value unchanged.
/// </summary>
internal sealed class IntegerFieldValue : AttributeRule
{
    public override bool TrySetFromText(string outputReadableString)
    {
        var obj = int.Parse(outputReadableString);
        if (GetValue() == null || (int)GetValue() != obj)
        {
            SetValue(obj);
            return true;
        }

        return false;
    }

    public override string FormatValue()
    {
        return ((int)GetValue()).ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    protected override AttributeRule CreateDeepOrEmptyClone()
    {
        var obj = new IntegerFieldValue();
        obj.SetValue(GetValue());

        return obj;
    }
}

/// <summary>
/// Property value given as a number or percentage, clamped to its lower and upper bounds.
/// </summary>
internal sealed class NumberValueParser : ColorValueBase
{
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    public override string DescriptorName()
    {
        return StringTable5.Lookup(-844954746);
    }

    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    public override ValueKind3 ValueKind()
    {
        return ValueKind3.Opacity;
    }

    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    public override bool IsDefaultValue()
    {
        return false;
    }

    public override CssValue InitialValue()
    {
        // The same value ParseClamped returns when the parsed number is above 1.
        return Registry6.Defaults.emxo;
    }

    /// <summary>
    /// Codes 13 and 14 both become LengthValue3 with second argument 1 but read the number through
    /// different accessors. Code 66 goes to CssValue2.dhno, and any other code throws fapd with
    /// that code.
    /// </summary>
    public override CssValue ParseValue(Token4 contentItem, ParseContext context)
    {
        switch (contentItem.__n8122039cc8f56f8135d1af73())
        {
            case 13:
                return new LengthValue3(contentItem.__n137516753794460db5f646f2(), 1);
            case 14:
                return new LengthValue3(contentItem.__n46fe45048aebd2d79526922d(), 1);
            case 66:
                return CssValue2.dhno(contentItem);
            default:
                throw ParseErrors.fapd(contentItem.__n8122039cc8f56f8135d1af73());
        }
    }

    /// <summary>
    /// Clamps the base result to the range 0 to 1: below 0 returns emxn, above 1 returns emxo, and
    /// in-range values, bounds included, return the parsed object. For example, 1.5 gives emxo and
    /// 0.3 is kept. The cast throws if the base result is not a LengthValue3.
    /// </summary>
    public override CssValue ParseClamped(Element6 graphObj, ParseContext state, DataType2 tile, CssStyleDeclaration thisRef, CssValue unAdjRect, int pos)
    {
        LengthValue3 ret = (LengthValue3)base.ParseClamped(graphObj, state, tile, thisRef, unAdjRect, pos);
        float retVal = ret.GetFloatValue(ret.PrimitiveType);
        if (retVal < 0)
        {
            return Registry6.Defaults.emxn;
        }
        else if (retVal > 1)
        {
            return Registry6.Defaults.emxo;
        }
        else
        {
            return ret;
        }
    }
}

/// <summary>
/// Validates an inherited, non-negative property whose initial value is zero. Token types 13 and 14
/// are rejected before parsing. After the base parse, a computed result whose float value in its
/// own primitive type is below zero is rejected with its CSS text, so zero itself passes.
/// </summary>
internal sealed class ValueValidator3 : ColorValueBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetPropertyName()
    {
        return StringTable5.Lookup(-844954518);
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetValueKind()
    {
        return ValueKind3.NonNegative;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return true;
    }
    
    public override CssValue GetInitialValue()
    {
        return Registry6.Defaults.Zero;
    }
    
    public override CssValue ParseValue(Token4 token, ParseContext context)
    {
        if (token.GetTokenType() == 13 || token.GetTokenType() == 14)
        {
            throw ErrorFactory.InvalidValue(token.ToString());
        }
        CssValue result = base.ParseValue(token, context);
        if (result is ComputedValue computed && computed.GetFloatValue(computed.PrimitiveType) < 0f)
        {
            throw ErrorFactory.InvalidValue(computed.CSSText);
        }
        return result;
    }
}

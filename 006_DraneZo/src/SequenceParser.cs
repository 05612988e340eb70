/// <summary>
/// Parses a non-inherited style value of kind Clip whose initial value is Auto. ComputeValue
/// accepts either a type-35 token whose label equals Auto, ignoring case, or a type-38 token
/// holding four components, and from that builds a RectValue in top, right, bottom, left order.
/// Each component may be Auto or whatever the base ComputeValue returns for it. Every other shape
/// raises an error from PropertyHandlerBase.
/// </summary>
internal sealed class SequenceParser : ValueParserBase
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580726051);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Clip;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Auto;
    }

    public override CssValue3 ComputeValue(IMeasurement token, StyleEngine engine)
    {
        // Only token types 35 and 38 are accepted at the top level. A type-35 token whose label is
        // not Auto is reported by its label.
        short tokenType = token.GetInt16();
        if (tokenType == 35)
        {
            if (token.GetLabel().Equals(ValueCatalog.Palette.Auto.GetStringValue(), System.StringComparison.OrdinalIgnoreCase))
            {
                return ValueCatalog.Palette.Auto;
            }

            throw PropertyHandlerBase.CreateIdent(token.GetLabel());
        }

        if (tokenType != 38)
        {
            throw PropertyHandlerBase.CreateFromToken(token);
        }

        // Invert gives the first component. A null result means there is nothing to parse, which
        // is reported with the same message as every other shape error below.
        token = token.Invert();
        if (token == null)
        {
            throw PropertyHandlerBase.CreateString(StringDecoder2.GetString(1580453923));
        }

        CssPrimitiveValue top = ParseComponent(token, engine);
        // Floor steps to the next token. The expected run is component, type-0 token, component,
        // type-0 token, component, type-0 token, component, so a type-0 token must follow each of
        // the first three components.
        token = token.Floor();
        if (token == null || token.GetInt16() != 0)
        {
            throw PropertyHandlerBase.CreateString(StringDecoder2.GetString(1580453923));
        }

        token = token.Floor();
        if (token == null)
        {
            throw PropertyHandlerBase.CreateString(StringDecoder2.GetString(1580453923));
        }

        CssPrimitiveValue right = ParseComponent(token, engine);
        token = token.Floor();
        if (token == null || token.GetInt16() != 0)
        {
            throw PropertyHandlerBase.CreateString(StringDecoder2.GetString(1580453923));
        }

        token = token.Floor();
        if (token == null)
        {
            throw PropertyHandlerBase.CreateString(StringDecoder2.GetString(1580453923));
        }

        CssPrimitiveValue bottom = ParseComponent(token, engine);
        token = token.Floor();
        if (token == null || token.GetInt16() != 0)
        {
            throw PropertyHandlerBase.CreateString(StringDecoder2.GetString(1580453923));
        }

        token = token.Floor();
        if (token == null)
        {
            throw PropertyHandlerBase.CreateString(StringDecoder2.GetString(1580453923));
        }

        CssPrimitiveValue left = ParseComponent(token, engine);
        // After the fourth component Floor must return null. Five components therefore fail here,
        // and three fail at the null check before the fourth.
        token = token.Floor();
        if (token != null)
        {
            throw PropertyHandlerBase.CreateString(StringDecoder2.GetString(1580453923));
        }

        return new RectValue(top, right, bottom, left);
    }

    private CssPrimitiveValue ParseComponent(IMeasurement token, StyleEngine engine)
    {
        if (token.GetInt16() == 35)
        {
            if (token.GetLabel().Equals(ValueCatalog.Palette.Auto.GetStringValue(), System.StringComparison.OrdinalIgnoreCase))
            {
                return ValueCatalog.Palette.Auto;
            }

            throw PropertyHandlerBase.CreateIdent(token.GetLabel());
        }

        // Components that are not type-35 go to the base ComputeValue, and the result is cast, so
        // the base must return a CssPrimitiveValue.
        return (CssPrimitiveValue)base.ComputeValue(token, engine);
    }
}

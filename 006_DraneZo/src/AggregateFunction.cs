/*
 * Parses a property made of one or more keyword tokens into a list, one item per token, with each
 * item produced by the base parser. The static table holds four keywords. The initial value is a
 * one-item list holding Palette.Auto, and the property is not inherited.
 */
using System.Collections.Generic;

internal sealed class AggregateFunction : IdentifierValueParserBase
{
    private static Registry2<CssValue3> keywords;

    static AggregateFunction()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580455947), Palette.First);
        keywords.Register(StringDecoder2.GetString(1580681131), Palette.Last);
        keywords.Register(StringDecoder2.GetString(1580722351), Palette.Auto);
        keywords.Register(StringDecoder2.GetString(1580699529), Palette.None);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580658246);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Aggregate;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return new CssValueList(new CssValue3[] { Palette.Auto });
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }

    public override CssValue3 ComputeValue(IMeasurement token, StyleEngine engine)
    {
        List<CssValue3> values = new List<CssValue3>();
        // The do-while parses the first token before any null check, so token must be non-null.
        // Each further token reached through Floor adds one item, e.g. three chained tokens give a
        // three-item list.
        do
        {
            values.Add(base.ComputeValue(token, engine));
            token = token.Floor();
        }

        while (token != null);

        return new CssValueList(values);
    }
}

/*
 * Describes a compound keyword type whose registry maps three looked-up keywords to None, First
 * and Second. Its default is the list First, Second. ParseTokens accepts one or two distinct
 * keywords, or None standing alone.
 */
using System;
using System.Linq;

internal sealed class ValueListType : ColorKeywordBase
{
    private static readonly Registry2<CssValue> _registry;
    static ValueListType()
    {
        _registry = new Registry2<CssValue>();
        _registry.Add(StringTable5.Lookup(-844747028), Registry6.Defaults.None);
        _registry.Add(StringTable5.Lookup(-844988200), Registry6.Defaults.First);
        _registry.Add(StringTable5.Lookup(-844747323), Registry6.Defaults.Second);
    }

    public override string TypeName()
    {
        return StringTable5.Lookup(-844953856);
    }

    public override ValueKind3 TypeCode()
    {
        return ValueKind3.ValueList;
    }

    public override bool IsCompound()
    {
        return true;
    }

    public override CssValue CreateDefault()
    {
        return new ValueList(new CssValue[]{Registry6.Defaults.First, Registry6.Defaults.Second});
    }

    public override Registry2<CssValue> GetRegistry()
    {
        return _registry;
    }

    public override CssValue ParseTokens(Token4 token, ParseContext context)
    {
        ValueList list = new ValueList();
        CssValue previous = null;
        int count = 0;
        for (; token != null; token = token.GetNext())
        {
            // Only tokens of type 35 are accepted; any other type throws UnexpectedToken, and a
            // null start token yields an empty list.
            if (token.GetTokenType() == 35)
            {
                CssValue value = base.ParseTokens(token, context);
                // None must be the only token in the chain, with no previous or next token, and is
                // returned itself rather than wrapped in a list.
                if (value == Registry6.Defaults.None)
                {
                    if (token.GetPrevious() != null || token.GetNext() != null)
                    {
                        throw ParseErrors.InvalidValue(token.GetText());
                    }

                    return value;
                }

                // Compares by reference with the value just before, so "First First" fails on the
                // second token.
                if (previous == value)
                {
                    throw ParseErrors.InvalidValue(token.GetText());
                }

                previous = value;
                // Counts before adding, so a third value fails: "First Second First" passes the
                // repeat check but reaches count 3.
                if ((count = count + 1) > 2)
                {
                    throw ParseErrors.InvalidValue(token.GetText());
                }

                list.Add(value);
            }
            else
            {
                throw ParseErrors.UnexpectedToken(token.GetTokenType());
            }
        }

        return list;
    }
}

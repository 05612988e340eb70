/*
 * Reads the CounterIncrement value in one of three forms: a lone keyword from its one-entry table,
 * a single kind 66 token, or a run of names and numbers collected into a ValueList. PadPairs then
 * rewrites that list so that every name is followed by a number.
 */
using System.Runtime.CompilerServices;

internal sealed class ConstantToken : CodecBase
{
    private static Registry2<CssValue> keywords;

    static ConstantToken()
    {
        keywords = new Registry2<CssValue>();
        keywords.Register(StringTable5.Lookup(-844747028), Registry6.Defaults.None);
    }

    [SpecialName]
    public override string TokenName()
    {
        return StringTable5.Lookup(-845016413);
    }

    [SpecialName]
    public override ValueKind3 TokenKind()
    {
        return ValueKind3.CounterIncrement;
    }

    [SpecialName]
    public override bool IsMarker()
    {
        return false;
    }

    public override CssValue DefaultValue()
    {
        return Registry6.Defaults.None;
    }

    public override Registry2<CssValue> Table()
    {
        return keywords;
    }

    public override CssValue ReadValue(Token4 literal, ParseContext context)
    {
        ValueList arr = new ValueList();
        // Walks the token chain through GetNext. A null start yields an empty list.
        while (literal != null)
        {
            switch (literal.GetKind())
            {
                case 13:
                    // Two kind 13 tokens in a row are rejected.
                    if (literal.GetNext() != null && literal.GetNext().GetKind() == 13)
                    {
                        throw ParseErrors.InvalidValue(TokenName());
                    }

                    arr.Add(new PercentageValue2(literal.GetNumber(), 1));
                    break;
                case 35:
                    if (Table().Find(literal.GetText()) != null)
                    {
                        // The table keyword is accepted only as the sole token; any token before
                        // or after it throws.
                        if (literal.GetPrevious() != null || literal.GetNext() != null)
                        {
                            throw ParseErrors.UnexpectedKeyword(literal.GetText());
                        }

                        return Registry6.Defaults.None;
                    }

                    arr.Add(CssTextValue.CreateWide(literal.GetText()));
                    break;
                case 66:
                    // A kind 66 token ends parsing at once, dropping both what was collected and
                    // what follows.
                    return CssValue2.FromToken(literal);
                default:
                    throw ParseErrors.UnexpectedToken(literal.GetKind());
            }

            literal = literal.GetNext();
        }

        return arr;
    }

    public override CssValue PadPairs(Element6 node, ParseContext context, DataType2 runner, CssStyleDeclaration iterator, CssValue expressionValue, int index)
    {
        if (expressionValue == Registry6.Defaults.None)
        {
            return expressionValue;
        }

        ValueList first = (ValueList)expressionValue;
        ValueList newArr = new ValueList();
        for (int i = 0; i < first.Length; i++)
        {
            newArr.Add(first[i]);
            // An item is paired with the next one when that one has primitive type 1; otherwise a
            // PercentageValue2(1, 1) is inserted. For [a, b, 5], with 5 of type 1, the result is
            // [a, 1, b, 5]. Each following item is cast to PrimitiveValue.
            if (i + 1 == first.Length || ((PrimitiveValue)first[i + 1]).PrimitiveType != 1)
            {
                newArr.Add(new PercentageValue2(1, 1));
            }
            else
            {
                newArr.Add(first[i + 1]);
                ++i;
            }
        }
        return newArr;
    }
}

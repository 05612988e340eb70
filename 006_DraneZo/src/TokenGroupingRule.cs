/// <summary>
/// Splits a token sequence into three groups keyed by table strings: two value slots and a keyword
/// slot. Each token is routed by its type code, and a second token for a slot already taken, or a
/// code outside the accepted sets, raises a parse error. A missing keyword is replaced by a
/// generated token of code 23, and GetKeys returns the same three keys in the same order.
/// </summary>
internal sealed class TokenGroupingRule : ArgumentListBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string Name()
    {
        return StringTable5.Lookup(-844875843);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 Kind()
    {
        return (ValueKind3)107;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsRequired()
    {
        return false;
    }

    protected override System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<Token4>> GroupTokens(ParseContext context, Token4 rule)
    {
        // The keyword registry comes from the spec the context returns for kind 108; identifier
        // tokens count as keywords only if this registry finds them.
        Registry2<CssValue> keywords = ((qei)context.eafu((ValueKind3)108)).Values();
        Token4 firstValue = null;
        Token4 secondValue = null;
        Token4 keywordValue = null;
        foreach (Token4 item in ExpressionParser3.expr(rule))
        {
            short num = item.__n8122039cc8f56f8135d1af73();
            switch (num)
            {
                case 12:
                case 51:
                    // Codes 12 and 51 must come first and alone. The same token fills all three
                    // slots, so any later token fails because every slot is already taken.
                    if (firstValue != null || secondValue != null || keywordValue != null)
                    {
                        throw ParseErrors.fapd(item.__n8122039cc8f56f8135d1af73());
                    }

                    firstValue = item;
                    secondValue = item;
                    keywordValue = item;
                    break;
                case 66:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                    // Codes 66 and 15 to 23 fill only the keyword slot, once.
                    if (keywordValue != null)
                    {
                        throw ParseErrors.fapd(item.__n8122039cc8f56f8135d1af73());
                    }

                    keywordValue = item;
                    break;
                case 13:
                case 14:
                    // Codes 13 and 14 fill the first slot, then the second. A third is allowed
                    // only if __n137516753794460db5f646f2 returns 0 and the keyword slot is still
                    // empty. It then fills that slot with a new code-17 token valued 0 rather than
                    // the item. Example: 13, 13, 13(0) gives first, second and a generated
                    // keyword; a fourth such token throws.
                    if (firstValue == null)
                    {
                        firstValue = item;
                        break;
                    }

                    if (secondValue == null)
                    {
                        secondValue = item;
                        break;
                    }

                    if (keywordValue == null)
                    {
                        if (item.__n137516753794460db5f646f2() != 0)
                        {
                            throw ParseErrors.fapd(item.__n8122039cc8f56f8135d1af73());
                        }

                        keywordValue = ExpressionParser3.exph(null, (short)17, 0f);
                        break;
                    }

                    throw ParseErrors.fapd(item.__n8122039cc8f56f8135d1af73());
                case 35:
                    {
                        // Identifiers are lowercased before comparison. The one reserved word must
                        // be the only token and expands into two zero tokens plus a keyword token
                        // built from another table string. Any other identifier must be in the
                        // registry and fills the keyword slot once, and unknown identifiers throw.
                        string text = item.__nbdf3de18be5b39524ca52f8e().ToLowerInvariant();
                        if (string.Equals(text, StringTable5.Lookup(-844747028)))
                        {
                            if (firstValue != null || secondValue != null || keywordValue != null)
                            {
                                throw ParseErrors.fapd(item.__n8122039cc8f56f8135d1af73());
                            }

                            firstValue = ExpressionParser3.expf(null, (ushort)0);
                            secondValue = ExpressionParser3.expf(null, (ushort)0);
                            keywordValue = ExpressionParser3.expe(null, StringTable5.Lookup(-844740210));
                        }
                        else if (keywords.guzd(text) != (CssValue)null)
                        {
                            if (keywordValue != null)
                            {
                                throw ParseErrors.fapd(item.__n8122039cc8f56f8135d1af73());
                            }

                            keywordValue = item;
                        }
                        else
                        {
                            throw ParseErrors.fapd(item.__n8122039cc8f56f8135d1af73());
                        }

                        break;
                    }
                case 24:
                case 25:
                case 26:
                case 27:
                case 28:
                case 29:
                case 30:
                case 31:
                case 32:
                case 33:
                case 34:
                // Codes 24 to 34 are listed only to fall into default, so they are rejected like
                // any unlisted code.
                default:
                    throw ParseErrors.fapd(item.__n8122039cc8f56f8135d1af73());
            }
        }

        // Each value slot becomes a one-element or empty list. Only the keyword group is never
        // empty, because a code-23 token valued 0 stands in when no keyword was given.
        System.Collections.Generic.List<Token4> firstValues = new System.Collections.Generic.List<Token4>();
        if (firstValue != null)
        {
            firstValues.Add(firstValue);
        }

        System.Collections.Generic.List<Token4> secondValues = new System.Collections.Generic.List<Token4>();
        if (secondValue != null)
        {
            secondValues.Add(secondValue);
        }

        System.Collections.Generic.List<Token4> keywordValues = new System.Collections.Generic.List<Token4>();
        if (keywordValue != null)
        {
            keywordValues.Add(keywordValue);
        }
        else
        {
            keywordValues.Add(ExpressionParser3.exph(null, (short)23, 0f));
        }

        // The keys here must match GetKeys, which lists them in the same order.
        return new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<Token4>>
        {
            { StringTable5.Lookup(-844953979), firstValues },
            { StringTable5.Lookup(-844953963), secondValues },
            { StringTable5.Lookup(-844954053), keywordValues }
        };
    }

    public override System.Collections.Generic.List<string> GetKeys()
    {
        return new System.Collections.Generic.List<string> { StringTable5.Lookup(-844953979), StringTable5.Lookup(-844953963), StringTable5.Lookup(-844954053) };
    }
}

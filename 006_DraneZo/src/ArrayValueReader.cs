/// <summary>
/// Parses and resolves a non-inherited list property whose only keyword and initial value both map
/// to Palette.None. ComputeValue walks the token chain through Floor() into a CssValueList of
/// identifiers and lengths, and ResolveValue then pairs each item with a following number,
/// supplying CssLength(1, 1) where none follows.
/// </summary>
internal sealed class ArrayValueReader : ResolverBase4
{
    private static Registry2<CssValue3> keywords;

    static ArrayValueReader()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.None);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580377403);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.ArrayValue;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.None;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }

    public override CssValue3 ComputeValue(IMeasurement token, StyleEngine engine)
    {
        CssValueList list = new CssValueList();
        for (; token != null; token = token.Floor())
        {
            short kind = token.GetInt16();
            // A kind 13 token becomes a CssLength from its Int32 value; two kind 13 tokens in a
            // row are rejected as a duplicate.
            if (kind == 13)
            {
                if (token.Floor() != null && token.Floor().GetInt16() == 13)
                {
                    throw CharUtils.DuplicateName(GetKeyName());
                }
                list.AddItem(new CssLength(token.GetInt32(), 1));
                continue;
            }
            switch (kind)
            {
                case 35:
                    // The keyword is valid only as the sole token, so any neighbour through
                    // Ceiling() or Floor() makes it an error.
                    if (GetKeywords().Lookup(token.GetLabel()) != null)
                    {
                        if (token.Ceiling() != null || token.Floor() != null)
                        {
                            throw CharUtils.InvalidName(token.GetLabel());
                        }
                        return ValueCatalog.Palette.None;
                    }
                    list.AddItem(ColorParser.CreateIdentifier(token.GetLabel()));
                    break;
                case 66:
                    // A kind 66 token ends parsing at once and returns its own parsed value,
                    // dropping any items already collected.
                    return CssValue2.ParseValue(token);
                default:
                    throw CharUtils.InvalidValue(token.GetInt16());
            }
        }
        return list;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        if (value == (CssValue3)ValueCatalog.Palette.None)
        {
            return value;
        }
        CssValueList source = (CssValueList)(object)value;
        CssValueList result = new CssValueList();
        for (int i = 0; i < source.Length; i++)
        {
            result.AddItem(source[i]);
            // Pairs each item with the next one when that one has PrimitiveType 1, otherwise
            // appends CssLength(1, 1). For [a, 3, b] with 3 of type 1, a and 3 are copied, i skips
            // to b, and b gets the default, giving [a, 3, b, 1].
            if (i + 1 == source.Length || ((CssPrimitiveValue)(object)source[i + 1]).PrimitiveType != 1)
            {
                result.AddItem(new CssLength(1, 1));
            }
            else
            {
                result.AddItem(source[i + 1]);
                i++;
            }
        }
        return result;
    }
}

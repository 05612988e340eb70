/*
 * Splits a parsed property value into four parallel token columns, returned under four looked-up
 * names: plain keywords, first lengths, colors and second lengths. BuildColumns walks the token
 * stream once and routes each token by its kind. Kind 0 acts as a separator between layers: any
 * column the closing layer left empty gets a default token, then the separator is copied into all
 * four columns. Every column ends up the same shape, one entry per layer with separators between,
 * so the columns can be read side by side by position.
 */
using System.Collections.Generic;

internal sealed class ColumnMapper : ArgumentListBase
{
    public override string Category
    {
        get { return StringTable5.Lookup(-844953482); }
    }

    public override ValueKind3 Id
    {
        get { return ValueKind3.Columns; }
    }

    public override bool IsExpandable
    {
        get { return false; }
    }

    protected override Dictionary<string, IList<Token4>> BuildColumns(ParseContext context, Token4 value)
    {
        // The Color property's keyword registry decides whether an identifier token goes to the
        // color column or the keyword column.
        Registry2<CssValue> colorKeywords = ((ColorKeywordBase)context.GetProperty(ValueKind3.Color)).GetKeywords();

        List<Token4> keywords = new List<Token4>();
        List<Token4> firstLengths = new List<Token4>();
        List<Token4> colors = new List<Token4>();
        List<Token4> secondLengths = new List<Token4>();
        // layerCount starts at 1 because a value with no separator is still one layer. The
        // per-layer counters and flags are reset at each separator, except hasSpecialKeyword,
        // which lasts for the whole value.
        int lengthCount = 0;
        bool hasKeyword = false;
        bool hasColor = false;
        bool hasSpecialKeyword = false;
        int layerCount = 1;

        IList<Token4> tokens = ExpressionParser3.expr(value);
        foreach (Token4 token in tokens)
        {
            // A null token ends the scan, and the columns are padded as though the value ended
            // there.
            if (token == null)
            {
                break;
            }

            short kind = token.GetKind();
            switch (kind)
            {
                // Kinds 12 and 51 are accepted only as the value's sole token and are copied into
                // all four columns. That gives each column a count of 1, which already meets the
                // final padding bound of 2 * 1 - 1.
                case 12:
                case 51:
                    if (tokens.Count != 1)
                    {
                        throw ErrorFactory.UnexpectedToken(token.GetKind());
                    }

                    keywords.Add(token);
                    firstLengths.Add(token);
                    colors.Add(token);
                    secondLengths.Add(token);
                    break;

                // A separator after a layer with no length, keyword or color throws. Otherwise
                // each column missing this layer's entry gets a default, so every column holds
                // exactly two entries per finished layer once the separator is appended.
                case 0:
                    if (lengthCount == 0 && !hasKeyword && !hasColor)
                    {
                        throw ErrorFactory.UnexpectedToken(token.GetKind());
                    }

                    if (lengthCount == 0)
                    {
                        firstLengths.Add(CreateDefaultToken());
                        secondLengths.Add(CreateDefaultToken());
                    }
                    else if (lengthCount == 1)
                    {
                        secondLengths.Add(CreateDefaultToken());
                    }

                    lengthCount = 0;

                    if (!hasKeyword)
                    {
                        keywords.Add(CreateDefaultToken());
                    }

                    hasKeyword = false;

                    if (!hasColor)
                    {
                        colors.Add(CreateDefaultToken());
                    }

                    hasColor = false;

                    keywords.Add(token);
                    firstLengths.Add(token);
                    colors.Add(token);
                    secondLengths.Add(token);
                    layerCount++;
                    break;

                // Kinds 31 and 32 fill the first length slot, then the second; a third one in the
                // same layer throws.
                case 31:
                case 32:
                    if (lengthCount == 0)
                    {
                        firstLengths.Add(token);
                    }
                    else if (lengthCount == 1)
                    {
                        secondLengths.Add(token);
                    }
                    else
                    {
                        throw ErrorFactory.UnexpectedToken(token.GetKind());
                    }

                    lengthCount++;
                    break;

                case 35:
                    // Identifiers are matched case-insensitively against the color registry, and a
                    // second color in one layer throws.
                    string text = token.GetText().ToLowerInvariant();
                    if (colorKeywords.Find(text) != null)
                    {
                        if (hasColor)
                        {
                            throw ErrorFactory.UnexpectedToken(token.GetKind());
                        }

                        hasColor = true;
                        colors.Add(token);
                    }
                    else
                    {
                        // The looked-up keyword may appear only once across all layers. Any
                        // non-color identifier, including that one, is limited to one per layer.
                        if (text == StringTable5.Lookup(-844747028))
                        {
                            if (hasSpecialKeyword)
                            {
                                throw ErrorFactory.UnexpectedToken(token.GetKind());
                            }

                            hasSpecialKeyword = true;
                        }

                        if (hasKeyword)
                        {
                            throw ErrorFactory.UnexpectedToken(token.GetKind());
                        }

                        hasKeyword = true;
                        keywords.Add(token);
                    }
                    break;

                default:
                    throw ErrorFactory.UnexpectedToken(token.GetKind());
            }
        }

        // Pads the last layer, which has no separator after it. Example: two layers where the
        // second holds only a length leave keywords as [k, sep], count 2; with layerCount 2, 2 <
        // 3, so one default is added, giving [k, sep, default].
        if (keywords.Count < 2 * layerCount - 1)
        {
            keywords.Add(CreateDefaultToken());
        }

        if (firstLengths.Count < 2 * layerCount - 1)
        {
            firstLengths.Add(CreateDefaultToken());
        }

        if (colors.Count < 2 * layerCount - 1)
        {
            colors.Add(CreateDefaultToken());
        }

        if (secondLengths.Count < 2 * layerCount - 1)
        {
            secondLengths.Add(CreateDefaultToken());
        }

        return new Dictionary<string, IList<Token4>>
        {
            { StringTable5.Lookup(-844953595), keywords },
            { StringTable5.Lookup(-844953520), firstLengths },
            { StringTable5.Lookup(-844953573), colors },
            { StringTable5.Lookup(-844953529), secondLengths }
        };
    }

    /// <summary>
    /// Must use the same keys in the same order as the dictionary built in BuildColumns.
    /// </summary>
    public override List<string> GetColumnNames()
    {
        return new List<string>
        {
            StringTable5.Lookup(-844953595),
            StringTable5.Lookup(-844953520),
            StringTable5.Lookup(-844953573),
            StringTable5.Lookup(-844953529)
        };
    }
}

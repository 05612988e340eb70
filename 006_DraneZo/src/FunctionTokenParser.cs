/*
 * Turns a control word read from the input into laid-out text items for a matching function entry.
 * BuildItems reads the word at the read position and resolves it with an exact FindEntry lookup.
 * It then decides whether the label gets extra items before and after it, lays them out from the
 * cursor, and moves the cursor to their right edge. BuildFunctionItems places the items left to
 * right, advancing x by each item's span, and groups them. FindEntry and FindByLabel scan the
 * static Entries list in order and return the first hit, or null.
 */
using System.Collections.Generic;

internal sealed partial class FunctionTokenParser : ContentProcessor4
{
    private readonly ElementFactory elementFactory = SharedState.GetInstance().GetProvider();

    public FunctionTokenParser(TextLayoutEngine engine) : base(engine)
    {
    }

    public override bool __n5591abeb6e3a0bf1cee72ce0()
    {
        return true;
    }

    public override System.Collections.Generic.List<ParseResult> BuildItems(string input, FontDescriptor txfm,
            TextLayoutEngine.LayoutCursor pos, int readStart)
    {
        string suffix = RtfParser.ReadControlWord(input.Substring(readStart));

        FunctionTokenParser.FunctionEntry found = FindEntry(suffix, true);
        // Advances by the key length minus one, so readStart ends on the key's last character; for
        // example, readStart 10 with a four-character key gives 13.
        readStart += found.GetKey().Length - 1;

        // The surrounding items are added only when isEnabled is set and the control word equals
        // one of these nine specific words.
        var removebg = isEnabled && (
                           StringDecoder2.GetString(1579459564).Equals(suffix) ||
                           StringDecoder2.GetString(1579459553).Equals(suffix) ||
                           StringDecoder2.GetString(1579459578).Equals(suffix) ||
                           StringDecoder2.GetString(1579459468).Equals(suffix) ||
                           StringDecoder2.GetString(1579461056).Equals(suffix) ||
                           StringDecoder2.GetString(1579461070).Equals(suffix) ||
                           StringDecoder2.GetString(1579462331).Equals(suffix) ||
                           StringDecoder2.GetString(1579459169).Equals(suffix) ||
                           StringDecoder2.GetString(1579459189).Equals(suffix));

        System.Collections.Generic.List<ParseResult> result = BuildFunctionItems(found, pos.offsetX, pos.offsetY, txfm, removebg);
        // Moving the cursor to the right boundary of the built items makes the next token start
        // after them.
        pos.offsetX = LayoutUtils.GetBoundary(result, LayoutUtils.BoundaryKind.Right);

        // Stores the final read position in the inherited currentDepth field.
        currentDepth = readStart;
        return result;
    }

    private System.Collections.Generic.List<ParseResult> BuildFunctionItems(FunctionTokenParser.FunctionEntry found, float x, float y,
            FontDescriptor txfm, bool featEa)
    {
        // One specific key is shifted down by a quarter of the font size; for example, font size
        // 12 adds 3 to y.
        if (StringDecoder2.GetString(1579459462).Equals(found.GetKey()))
        {
            y += txfm.GetFontSize() / 4f;
        }

        BoxLayout func;
        System.Collections.Generic.List<ParseResult> result = new System.Collections.Generic.List<ParseResult>();
        // The leading item is placed at the starting x, and x then advances by its span so the
        // label follows it without overlap.
        if (featEa)
        {
            func = elementFactory.CreateFormattedText(StringDecoder2.GetString(1580706615),
                        owner.GetCurrentTemplate(),
                        x, y,
                        owner.GetDisplayName(),
                        LayoutSettings.anfl,
                        txfm.GetFontSize(),
                        TextAlignment2.Left);
            result.Add(func);
            x += LayoutUtils.GetHorizontalSpan(func);
        }

        func = elementFactory.CreateFormattedText(found.GetLabel(),
                owner.GetCurrentTemplate(),
                x, y,
                owner.GetDisplayName(),
                LayoutSettings.anfl,
                txfm.GetFontSize(),
                TextAlignment2.Left);
        if (featEa)
        {
            // For wrapped labels, the label's bounds are replaced by ones built from its text and
            // frame.
            func.SetOverrideBounds(FontFactory3.CreateFontFamily(func.GetLabel(), func.GetFrame()));
        }
        result.Add(func);
        // The trailing item uses the same text as the leading one and is placed at the label's
        // right edge.
        if (featEa)
        {
            x += LayoutUtils.GetHorizontalSpan(func);
            func = elementFactory.CreateFormattedText(StringDecoder2.GetString(1580706615),
                        owner.GetCurrentTemplate(),
                        x, y,
                        owner.GetDisplayName(),
                        LayoutSettings.anfl,
                        txfm.GetFontSize(),
                        TextAlignment2.Left);
            result.Add(func);
        }

        // The items are grouped as one shape, and the group's children (or the group itself) are
        // returned.
        return LayoutUtils.GetChildrenOrSelf(ShapeOps.MakeGroup(result.ToArray()));
    }

    public override System.Boolean IsMatch(string input)
    {
        string suffix = input;
        // Matching here is exact on the trimmed input, so prefix matches do not count.
        return null != FindEntry(suffix, true);
    }

    /// <summary>
    /// In exact mode the trimmed text must equal a key. Otherwise the text only has to start with a
    /// key. The first entry in list order wins, so with keys "ab" then "abc", the text "abc" in
    /// prefix mode returns "ab".
    /// </summary>
    public static FunctionTokenParser.FunctionEntry FindEntry(string text, System.Boolean exact)
    {
        FunctionTokenParser.FunctionEntry found;
        string suffix = text.Trim();
        found = null;
        foreach (FunctionTokenParser.FunctionEntry func in Entries)
        {
            if (exact)
            {
                if (!suffix.Equals(func.GetKey()))
                {
                    continue;
                }

                found = func;
                break;
            }
            if (suffix.StartsWith(func.GetKey()))
            {
                found = func;
                break;
            }

        }
        return found;
    }

    /// <summary>
    /// Compares the label exactly against each entry's label and returns the first match, or null
    /// if there is none.
    /// </summary>
    public static FunctionTokenParser.FunctionEntry FindByLabel(System.String label)
    {
        foreach (FunctionTokenParser.FunctionEntry func in Entries)
        {
            if (label.Equals(func.GetLabel()))
            {
                return func;
            }

        }
        return null;
    }
}

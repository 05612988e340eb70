/*
 * Lays out a symbol from a fixed table together with an optional subscript and superscript written
 * after it with '_' and '^'. IsMatch accepts a control word equal to a table key. BuildItems reads
 * the control word, draws its mapped text through the shared ElementFactory, and parses each
 * script through the owner engine at a smaller size. It then reports how far it read through the
 * inherited currentDepth and moves the cursor past the result. FindSymbolPair gives the reverse
 * lookup from drawn text to its pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

internal sealed class ScriptAnnotationLayout : ContentProcessor4
{
    private readonly string displayName;

    private readonly ElementFactory factory = SharedState.GetInstance().GetProvider();

    /// <summary>
    /// Each pair maps a control word (index 0) to the text drawn for it (index 1). Order matters
    /// because lookups return the first match, and some drawn texts repeat.
    /// </summary>
    private static readonly string[][] symbolPairs =
    {
        new[]{ StringDecoder2.GetString(1579458974), StringDecoder2.GetString(1580634389) },
        new[]{ StringDecoder2.GetString(1579458963), StringDecoder2.GetString(1579458983) },
        new[]{ StringDecoder2.GetString(1579459006), StringDecoder2.GetString(1579458637) },
        new[]{ StringDecoder2.GetString(1579458628), StringDecoder2.GetString(1579458648) },
        new[]{ StringDecoder2.GetString(1579458643), StringDecoder2.GetString(1579458662) },
        new[]{ StringDecoder2.GetString(1579458681), StringDecoder2.GetString(1580634389) },
        new[]{ StringDecoder2.GetString(1579458575), StringDecoder2.GetString(1579458648) },
        new[]{ StringDecoder2.GetString(1579458588), StringDecoder2.GetString(1580635685) },
        new[]{ StringDecoder2.GetString(1579458577), StringDecoder2.GetString(1580635678) },
        new[]{ StringDecoder2.GetString(1579458597), StringDecoder2.GetString(1580651980) }
    };

    public ScriptAnnotationLayout(TextLayoutEngine engine) : base(engine)
    {
        this.displayName = owner.GetDisplayName();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool SupportsScripts()
    {
        return true;
    }

    public override bool IsMatch(string text)
    {
        foreach (string[] pair in symbolPairs)
        {
            if (text.Equals(pair[0]))
            {
                return true;
            }
        }

        return false;
    }

    public override List<ParseResult> BuildItems(string text, FontDescriptor font, TextLayoutEngine.LayoutCursor cursor, int position)
    {
        string symbol = RtfParser.ReadControlWord(text.Substring(position));
        // markerFactor is 1 when the control word contains the decoded marker substring and 0
        // otherwise. It scales the small position corrections below, and a marked symbol is never
        // centered.
        float markerFactor = symbol.IndexOf(StringDecoder2.GetString(1581184166)) >= 0 ? 1f : 0f;
        bool centered = owner.IsHostFlagSet() && markerFactor == 0f;

        // Centered symbols are drawn 3 points larger than the current font, so 12 becomes 15.
        float symbolSize = centered ? font.GetFontSize() + 3f : font.GetFontSize();

        position += symbol.Length;
        text = text.Substring(position);

        List<ParseResult> symbolItems = CreateSymbolItems(cursor.offsetX, cursor.offsetY, symbolSize, symbol);

        float symbolWidth = LayoutUtils.GetHorizontalSpan(symbolItems);
        float rightEdge = LayoutUtils.GetBoundary(symbolItems, LayoutUtils.BoundaryKind.Right);

        List<ParseResult> list = new List<ParseResult>();
        list.AddRange(symbolItems);

        bool hasSubscript = false;
        bool hasSuperscript = false;
        // The two passes allow at most one subscript and one superscript, in either order. Each
        // pass looks only at the first non-space character and then breaks out.
        for (int loop = 0; loop < 2; loop++)
        {
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == ' ')
                {
                    position++;
                    continue;
                }
                text = text.Substring(i);

                if (text.Length <= 0 || text[0] == '\\')
                {
                    break;
                }

                float scriptX = 0.0f;
                float scriptY = cursor.offsetY;
                float scriptSize = 0.0f;
                bool found = false;

                if (!hasSubscript && text[0] == '_')
                {
                    if (centered)
                    {
                        scriptX = cursor.offsetX + symbolWidth / 2f;
                    }
                    else
                    {
                        // A non-centered subscript sits at the symbol's right edge, pulled left by
                        // markerFactor times 1, or times 2 above 17 points; a marked 20-point
                        // symbol moves it 2 units left.
                        scriptX = cursor.offsetX + symbolWidth - markerFactor * (1 + Math.Sign(Math.Max(0, font.GetFontSize() - 17f)));
                    }

                    scriptSize = ScriptLayoutBuilder.ComputeScriptOffset(font.GetFontSize(), owner.GetFontSize());
                    scriptY = scriptY + scriptSize / 2f - markerFactor * 1.5f;
                    found = true;
                    hasSubscript = true;
                }
                else if (!hasSuperscript && text[0] == '^')
                {
                    if (centered)
                    {
                        scriptX = cursor.offsetX + symbolWidth / 2f;
                    }
                    else
                    {
                        scriptX = cursor.offsetX + symbolWidth - markerFactor * Math.Sign(Math.Max(0, font.GetFontSize() - 17f));
                        if (symbol == StringDecoder2.GetString(1579458963) && !IsPairedSymbol(symbol))
                        {
                            scriptX += symbolWidth / 4f;
                        }
                    }
                    // A superscript rises by half the font size plus 0.5, plus 2 more for marked
                    // symbols above 12 points; a marked 20-point symbol gives 10 + 2 + 0.5 = 12.5.
                    scriptY = scriptY - (font.GetFontSize() / 2f + (markerFactor * 2f * Math.Sign(Math.Max(0, font.GetFontSize() - 12f)) + 0.5f));
                    scriptSize = ScriptLayoutBuilder.ComputeScriptOffset(font.GetFontSize(), owner.GetFontSize());

                    found = true;
                    hasSuperscript = true;
                    // Clearing hasSubscript sends the centered placement below into the
                    // superscript branch and still lets a later subscript be read.
                    hasSubscript = false;
                }

                if (!found)
                {
                    break;
                }

                StringBuilder buffer = new StringBuilder();

                // The segment is read from after the '_' or '^', so consumed + 1 also covers the
                // marker; the same amount advances both text and position.
                int consumed = RtfParser.ReadLeadingSegment(text.Substring(1), buffer, false);
                string scriptText = buffer.ToString();

                buffer.Remove(0, buffer.Length);

                text = text.Substring(consumed + 1);

                FontDescriptor scriptFont = new FontDescriptor(font.GetFontName(), font.GetFontStyle(), scriptSize);

                List<ParseResult> scriptItems = owner.ParseText(scriptText, scriptFont, new TextLayoutEngine.LayoutCursor(scriptX, scriptY), false);

                if (centered)
                {
                    float scriptWidth = LayoutUtils.GetHorizontalSpan(scriptItems);
                    float gap = LayoutUtils.GetVerticalGap(scriptItems, true);

                    LayoutUtils.MoveRight(scriptItems, -scriptWidth / 2f);
                    if (hasSubscript)
                    {
                        // A centered subscript is aligned so its bottom meets the symbol's bottom,
                        // then lowered by the gap plus 15 divided by the script size.
                        LayoutUtils.MoveDown(scriptItems, LayoutUtils.GetBoundary(symbolItems, LayoutUtils.BoundaryKind.Down) - LayoutUtils.GetBoundary(scriptItems, LayoutUtils.BoundaryKind.Down) + gap + 15f / scriptSize);
                    }
                    else
                    {
                        // A centered superscript has its bottom moved to the symbol's top,
                        // adjusted by the logical gap less 5 divided by the script size.
                        LayoutUtils.MoveDown(scriptItems, LayoutUtils.GetBoundary(symbolItems, LayoutUtils.BoundaryKind.Up ) - LayoutUtils.GetBoundary(scriptItems, LayoutUtils.BoundaryKind.Down) + LayoutUtils.GetLogicalVerticalGap(((IList<ParseResult>)scriptItems), false) - 5f / scriptSize);
                    }
                }

                float scriptRight = LayoutUtils.GetBoundary(scriptItems, LayoutUtils.BoundaryKind.Right);
                if (scriptRight > rightEdge)
                {
                    rightEdge = scriptRight;
                }

                list.AddRange(scriptItems);
                position += consumed + 1;
                break;
            }
        }

        // Moving position back by one leaves it on the last character consumed rather than the
        // next one, and that value is stored as currentDepth.
        position--;

        currentDepth = position;
        cursor.offsetX = rightEdge + 3f;

        return list;
    }

    private static bool IsPairedSymbol(string symbol)
    {
        return StringDecoder2.GetString(1579458974).Equals(symbol) || StringDecoder2.GetString(1579458681).Equals(symbol);
    }

    private List<ParseResult> CreateSymbolItems(float x, float y, float size, string symbol)
    {
        foreach (string[] pair in symbolPairs)
        {
            // The test is StartsWith rather than Equals, so the first key that prefixes the
            // control word decides what is drawn. With no match the list is empty and nothing is
            // drawn.
            if (symbol.StartsWith(pair[0]))
            {
                ParseResult item = ShapeOps.WrapSingle(factory.CreateFormattedText(pair[1], owner.GetCurrentTemplate(), x, y, this.displayName, LayoutSettings.DefaultFontStyle, size, TextAlignment2.Left));

                return new List<ParseResult>(new[] { item });
            }
        }

        return new List<ParseResult>();
    }

    public static string[] FindSymbolPair(string symbol)
    {
        foreach (string[] pair in symbolPairs)
        {
            if (symbol.Equals(pair[1]))
            {
                // The pair is cloned so callers cannot change the shared static table. Null means
                // no pair has that drawn text.
                return (string[])pair.Clone();
            }
        }

        return null;
    }
}

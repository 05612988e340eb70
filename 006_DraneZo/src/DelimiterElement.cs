/*
 * Draws paired, stretchable delimiters as vector shapes around a parsed sub-expression. CanParse
 * accepts the text, and ParseFence then does the work: it reads the opening token and finds the
 * matching closing command with FindClosingDelimiter. It parses the body through the parser and
 * measures the body's vertical extent. It then replaces the opening glyph with shapes from
 * BuildOpeningDelimiter and appends shapes from BuildClosingDelimiter, both sized to that extent.
 * Every drawing helper goes through the static graphicsFactory, which is assigned only when an
 * instance is constructed, so a DelimiterElement must exist before the public static helpers are
 * called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class DelimiterElement : BaseRenderer {
    /// <summary>
    /// Shared by all instances and every static helper; each constructor call overwrites it with
    /// the factory from the application context.
    /// </summary>
    private static IGraphicsFactory graphicsFactory;
    /// <summary>
    /// Candidate tokens in match order; MatchDelimiter returns the first entry the text starts
    /// with, so the order decides which entry wins when one is a prefix of another.
    /// </summary>
    private static readonly string[] delimiterTokens;

    public DelimiterElement(FormulaParser parser) : base(parser) {
        graphicsFactory = AppContext2.GetInstance().GetGraphicsFactory();
    }

    static DelimiterElement() {
        delimiterTokens = new string[] {
            StringTable5.Lookup(-843786376),
            StringTable5.Lookup(-843786474),
            StringTable5.Lookup(-843786460),
            StringTable5.Lookup(-843786442),
            StringTable5.Lookup(-843786440),
            StringTable5.Lookup(-843786281),
            StringTable5.Lookup(-843786266),
            StringTable5.Lookup(-844758401),
            StringTable5.Lookup(-844758521),
            StringTable5.Lookup(-844752421),
            StringTable5.Lookup(-844753667),
            StringTable5.Lookup(-844871914),
            StringTable5.Lookup(-844227470),
            StringTable5.Lookup(-843786251),
            StringTable5.Lookup(-843786248),
            StringTable5.Lookup(-843786357),
            StringTable5.Lookup(-843786339),
            StringTable5.Lookup(-843786321),
            StringTable5.Lookup(-843786319),
            StringTable5.Lookup(-844751364),
            StringTable5.Lookup(-843788221),
            StringTable5.Lookup(-843788202)
        };
    }

    /// <summary>
    /// Consumes one fenced group starting at index, returns its drawing items, leaves pen after the
    /// closing delimiter with pen.Y restored, and stores the consumed end in EndIndex.
    /// </summary>
    public override List<CommandResult> ParseFence(string text, FontSpec2 font, FormulaParser.PenPosition pen, int index) {
        float startY = pen.Y;
        // Skips the five-character opening command, the same length CanParse cuts off before
        // matching a token.
        index += 5;
        string rest = text.Substring(index);
        CurveNode openingCurve = (CurveNode)graphicsFactory.ResolveFormat(typeof(CurveNode));
        // Trimming means leading whitespace is ignored for matching, but the offset below is taken
        // from the untrimmed rest, so that whitespace is still counted in index.
        string token = MatchDelimiter(rest.Trim());
        GlyphBox openingGlyph = graphicsFactory.CreateTextLayout(token, Parser.GetCurrentStyle(), pen.X, pen.Y, font.GetFontName(), font.GetFontStyle(), font.GetFontSize(), Alignment4.Center);
        openingGlyph.SetCharClass(CharacterClassifier.Classify(openingGlyph.GetText(), openingGlyph.GetFont()));
        // Advances past any whitespace and the matched token; the body starts right after it.
        int offset = rest.IndexOf(token) + token.Length;
        index += offset;
        rest = rest.Substring(offset);
        int closing = FindClosingDelimiter(rest);
        // A missing or unmatched closing command aborts the whole parse with an exception built
        // around the full input text.
        if (closing == -1) {
            throw new InvalidOperationException(StringTable5.Lookup(-843788187) + text + StringTable5.Lookup(-843788170));
        }
        index += closing;
        List<CommandResult> result = new List<CommandResult>();
        // Order matters: wrapped opening curve, opening glyph, then the body.
        // BuildOpeningDelimiter later relies on the glyph sitting directly after the wrapped
        // curve.
        result.Add(ElementFactory7.CreateShape(openingCurve.GetColor(), new CommandResult[] { openingCurve }));
        result.Add(openingGlyph);
        result.AddRange(Parser.ParseSegments(rest.Substring(0, closing), font, pen, true));
        // Skips the six-character closing command that FindClosingDelimiter located.
        rest = rest.Substring(closing + 6);
        index += 6;
        CurveNode anchor = null;
        List<CommandResult> inner = new List<CommandResult>();
        CommandResult[] items = result.ToArray();
        // Walks backwards until the last item that unwraps to a CurveNode. Everything after it, in
        // reverse, becomes inner: the opening glyph followed by the body items. Nested groups in
        // the body can make the anchor a later curve than the one added above.
        for (int i = items.Length - 1; i >= 0; i--) {
            CommandResult unwrapped = ElementFactory7.UnwrapElement(items[i]);
            if (unwrapped != null && graphicsFactory.SupportsType(unwrapped, typeof(CurveNode))) {
                anchor = (CurveNode)unwrapped;
                break;
            }
            inner.Add(items[i]);
        }
        if (anchor == null) {
            throw new InvalidOperationException(StringTable5.Lookup(-843788187) + text + StringTable5.Lookup(-843788259));
        }
        // After reversing, inner[0] is the item right after the anchor, normally the opening
        // glyph. It is removed so that only the body is measured.
        inner.Reverse();
        CommandResult openingItem = inner[0];
        inner.Remove(openingItem);
        // Body height is the distance between its lower and upper logical extents. For example,
        // extents of 30 and 10 give a height of 20.
        float height = Math.Abs(TextUtils.MeasureExtent(inner, Direction2.Down) - TextUtils.MeasureExtent(inner, Direction2.UpLogical));
        List<CommandResult> opening = BuildOpeningDelimiter(result, pen, anchor, inner, openingItem, height, font);
        // The closing token is matched on the text after the closing command, again ignoring
        // leading whitespace.
        token = MatchDelimiter(rest.Trim());
        List<CommandResult> closingParts = BuildClosingDelimiter(pen, token, inner, height, font);
        result.AddRange(closingParts);
        // The minus one leaves index on the last character of the closing token rather than past
        // it.
        offset = rest.IndexOf(token) + token.Length - 1;
        index += offset;
        inner.AddRange(closingParts);
        // Body and closing parts shift right by the opening's width, plus 3 for the bar-style
        // tokens. The opening parts are added to inner only after the shift, so they stay where
        // they were drawn.
        float shift = TextUtils.GetWidth(opening) + (NeedsExtraSpacing(token) ? 3f : 0f);
        TextUtils.ShiftX(inner, shift);
        inner.AddRange(opening);
        // The pen moves to the right edge of the closing parts. For every token except the four
        // angle and slash ones, it also adds their width once more.
        pen.X = TextUtils.MeasureExtent(closingParts, Direction2.Right) + (NeedsTrailingWidth(token) ? TextUtils.GetWidth(closingParts) : 0f);
        pen.Y = startY;
        EndIndex = index;
        return result;
    }

    /// <summary>
    /// Returns the index of the closing command that balances an already-open group, or -1. Depth
    /// starts at 1, rises for each opening command found before the next closing one, and falls for
    /// each closing one.
    /// </summary>
    public static int FindClosingDelimiter(string text) {
        int depth = 1;
        int position = 0;
        do {
            int closeAt = text.IndexOf(StringTable5.Lookup(-843788090), position);
            int openAt = text.IndexOf(StringTable5.Lookup(-843788087), position);
            // An opening command counts only if it comes before the next closing one. When no
            // closing command remains, closeAt is -1 and this test never passes.
            if (openAt < closeAt && openAt != -1) {
                depth++;
                position = openAt + 1;
                continue;
            }
            position = text.IndexOf(StringTable5.Lookup(-843788090), position);
            if (position != -1) {
                depth--;
                position++;
            }
            // Balanced: the position is stepped back onto the closing command. It is accepted only
            // if a delimiter token follows the six-character command; otherwise the loop breaks
            // and -1 is returned, with no search for a later match.
            if (depth == 0) {
                position--;
                string after = text.Substring(position + 6);
                if (MatchDelimiter(after.Trim()) == null) {
                    break;
                }
                return position;
            }
        } while (position < text.Length && position != -1);
        return -1;
    }

    /// <summary>
    /// False for the four tokens whose closing branches draw angle or slash lines; true for every
    /// other token, including null.
    /// </summary>
    private static bool NeedsTrailingWidth(string token) {
        if (StringTable5.Lookup(-843786319).Equals(token) || StringTable5.Lookup(-844751364).Equals(token) || StringTable5.Lookup(-843788221).Equals(token)) {
            return false;
        }
        return !StringTable5.Lookup(-843788202).Equals(token);
    }

    /// <summary>
    /// True for the tokens handled by the single-bar and double-bar branches of the builders.
    /// </summary>
    private static bool NeedsExtraSpacing(string token) {
        return StringTable5.Lookup(-844871914).Equals(token)
            || StringTable5.Lookup(-843786281).Equals(token)
            || StringTable5.Lookup(-843786266).Equals(token);
    }

    /// <summary>
    /// Wraps one straight line from (x1, y1) to (x2, y2) in a shape of the same color and appends
    /// it to target.
    /// </summary>
    private static void AddLine(List<CommandResult> target, Color2 color, float x1, float y1, float x2, float y2) {
        ImageElement6 line = graphicsFactory.CreateGradient(color, new float[] { x1, y1, x2, y2 });
        target.Add(ElementFactory7.CreateShape(line.GetColor(), new CommandResult[] { line }));
    }

    /// <summary>
    /// Picks the drawing by comparing token against table entries; an unrecognised token yields an
    /// empty list. Some branches also advance pen.X to make room for the shape.
    /// </summary>
    private List<CommandResult> BuildClosingDelimiter(FormulaParser.PenPosition pen, string token, List<CommandResult> inner, float height, FontSpec2 font) {
        // Scale unit for offsets: font size 10 gives 0.4, and size 5 would give 0.2 but is clamped
        // to 0.25.
        float unit = (float)Math.Max(font.GetFontSize() / 25f, 0.25);
        Color2 color = Parser.GetCurrentStyle();
        List<CommandResult> parts = new List<CommandResult>();
        if (StringTable5.Lookup(-844758521).Equals(token) || StringTable5.Lookup(-843786460).Equals(token)) {
            float bottom = TextUtils.MeasureExtent(inner, Direction2.Down);
            CurveNode curve = CreateRightParen(pen.X, bottom, height, Parser.GetCurrentStyle());
            parts.Add(ElementFactory7.CreateShape(curve.GetColor(), new CommandResult[] { curve }));
            // The parenthesis curve starts at pen.X, so the part is shifted right by the curve's
            // own width.
            TextUtils.ShiftX(parts, TextUtils.GetWidth(curve));
            return parts;
        }
        if (StringTable5.Lookup(-844753667).Equals(token)) {
            float top = TextUtils.MeasureExtent(inner, Direction2.UpLogical);
            List<CommandResult> square = CreateRightSquare(pen.X, top, height, color, unit);
            pen.X += 3f * unit;
            parts.AddRange(square);
            return parts;
        }
        if (StringTable5.Lookup(-844871914).Equals(token) || StringTable5.Lookup(-843786266).Equals(token)) {
            float top = TextUtils.MeasureExtent(inner, Direction2.UpLogical);
            ImageElement6 bar = CreateRightBar(pen.X, top, height, color);
            pen.X += 2f;
            parts.Add(ElementFactory7.CreateShape(bar.GetColor(), new CommandResult[] { bar }));
            return parts;
        }
        if (StringTable5.Lookup(-843786281).Equals(token)) {
            float top = TextUtils.MeasureExtent(inner, Direction2.UpLogical);
            List<CommandResult> bars = CreateRightDoubleBar(pen.X, top, height, color);
            pen.X += 2f;
            parts.AddRange(bars);
            return parts;
        }
        if (StringTable5.Lookup(-844227470).Equals(token)) {
            float top = TextUtils.MeasureExtent(inner, Direction2.Up);
            // The double line spans from the body's top down by height minus two units; its two
            // strokes sit 2 apart, which does not scale with the font.
            float bottom = top + height - 2f * unit;
            pen.X += 4f * unit;
            float x = pen.X;
            AddLine(parts, color, x, top, x, bottom);
            AddLine(parts, color, x + 2f, top, x + 2f, bottom);
            return parts;
        }
        if (StringTable5.Lookup(-843786248).Equals(token)) {
            float top = TextUtils.MeasureExtent(inner, Direction2.UpLogical);
            float bottom = top + height - 2f * unit;
            // Pen moves 5 units, and the vertical stroke sits 3 units further. The top tick runs 3
            // units back to the left.
            pen.X += 2f * unit + 3f * unit;
            float x = pen.X + 3f * unit;
            AddLine(parts, color, x, top, x, bottom);
            AddLine(parts, color, x, top, x - 3f * unit, top);
            return parts;
        }
        if (StringTable5.Lookup(-843786339).Equals(token)) {
            float top = TextUtils.MeasureExtent(inner, Direction2.UpLogical);
            // Here the bottom is 3 units above top + height, and the tick is drawn at the bottom
            // instead of the top.
            float bottom = top + height - 3f * unit;
            pen.X += 2f * unit + 3f * unit;
            float x = pen.X + 3f * unit;
            AddLine(parts, color, x, top, x, bottom);
            AddLine(parts, color, x, bottom, x - 3f * unit, bottom);
            return parts;
        }
        if (StringTable5.Lookup(-843786319).Equals(token)) {
            // Centers the angle on an axis a quarter of the font size above the baseline, with the
            // half-height taken as the larger distance from the axis to the body's top or bottom.
            float axis = pen.Y - font.GetFontSize() / 4f;
            float x = pen.X + 3f;
            float below = Math.Abs(TextUtils.MeasureExtent(inner, Direction2.Down) - axis);
            float above = Math.Abs(TextUtils.MeasureExtent(inner, Direction2.Up) - axis);
            height = Math.Max(above, below);
            // With height 20, the tip is 5.176 right of x and the arms end 19.318 above and below
            // the axis, so the point faces right.
            float tipX = x + height * 0.2588f;
            float half = height * 0.9659f;
            AddLine(parts, color, x, axis + half, tipX, axis);
            AddLine(parts, color, x, axis - half, tipX, axis);
            return parts;
        }
        if (StringTable5.Lookup(-844751364).Equals(token) || StringTable5.Lookup(-843788221).Equals(token)) {
            float axis = pen.Y - font.GetFontSize() / 4f;
            float x = pen.X + 3f;
            float below = Math.Abs(TextUtils.MeasureExtent(inner, Direction2.Down) - axis);
            float above = Math.Abs(TextUtils.MeasureExtent(inner, Direction2.UpLogical) - axis);
            height = Math.Max(above, below);
            float dx = height * 0.2588f;
            float dy = height * 0.9659f;
            // A single stroke rising to the right, from x + dx below the axis to x + 3dx above it.
            AddLine(parts, color, x + dx, axis + dy, x + 3f * dx, axis - dy);
            return parts;
        }
        if (StringTable5.Lookup(-843788202).Equals(token)) {
            float axis = pen.Y - font.GetFontSize() / 4f;
            float x = pen.X;
            float below = Math.Abs(TextUtils.MeasureExtent(inner, Direction2.Down) - axis);
            float above = Math.Abs(TextUtils.MeasureExtent(inner, Direction2.UpLogical) - axis);
            height = Math.Max(above, below);
            float dx = height * 0.2588f;
            float dy = height * 0.9659f;
            // A single stroke falling to the right, the mirror of the branch above.
            AddLine(parts, color, x + dx, axis - dy, x + 3f * dx, axis + dy);
            return parts;
        }
        return parts;
    }

    /// <summary>
    /// Replaces the opening glyph in items with drawn shapes at the glyph's left edge and returns
    /// those shapes. If openingItem is not a glyph, nothing is drawn or removed.
    /// </summary>
    private List<CommandResult> BuildOpeningDelimiter(List<CommandResult> items, FormulaParser.PenPosition pen, CurveNode curve, List<CommandResult> inner, CommandResult openingItem, float height, FontSpec2 font) {
        float unit = (float)Math.Max(font.GetFontSize() / 25f, 0.25);
        Color2 color = Parser.GetCurrentStyle();
        int position = items.IndexOf(openingItem);
        List<CommandResult> parts = new List<CommandResult>();
        GlyphBox glyph = openingItem as GlyphBox;
        if (glyph != null) {
            items.Remove(openingItem);
            // Also removes the item just before the glyph, which is the wrapped opening curve in
            // the simple case. Then position steps back so the new parts take the place of both.
            items.RemoveAt(position - 1);
            position--;
            float left = TextUtils.MeasureExtent(openingItem, Direction2.Left);
            string token = glyph.GetText();
            if (StringTable5.Lookup(-844758401).Equals(token) || StringTable5.Lookup(-843786442).Equals(token)) {
                float bottom = TextUtils.MeasureExtent(inner, Direction2.Down);
                // Reuses the anchor curve found by ParseFence, reshaping it instead of creating a
                // new one.
                curve = ShapeLeftParen(curve, left, bottom, height, Parser.GetCurrentStyle());
                parts.Add(ElementFactory7.CreateShape(curve.GetColor(), new CommandResult[] { curve }));
            } else if (StringTable5.Lookup(-844752421).Equals(token)) {
                float top = TextUtils.MeasureExtent(inner, Direction2.UpLogical);
                parts.AddRange(CreateLeftSquare(left, top, height, color, unit));
            } else if (StringTable5.Lookup(-844871914).Equals(token) || StringTable5.Lookup(-843786266).Equals(token)) {
                float top = TextUtils.MeasureExtent(inner, Direction2.UpLogical);
                ImageElement6 bar = CreateLeftBar(left, top, height, color);
                // Only this left branch advances the pen.
                pen.X += 2f;
                parts.Add(ElementFactory7.CreateShape(bar.GetColor(), new CommandResult[] { bar }));
            } else if (StringTable5.Lookup(-843786281).Equals(token)) {
                float top = TextUtils.MeasureExtent(inner, Direction2.UpLogical);
                parts.AddRange(CreateLeftDoubleBar(left, top, height, color));
            } else if (StringTable5.Lookup(-844227470).Equals(token)) {
                float top = TextUtils.MeasureExtent(inner, Direction2.Up);
                float bottom = top + height - 2f * unit;
                // Mirrors the closing double line: strokes at 4 units and 4 units minus 2 to the
                // left of the glyph's left edge.
                float x = left - 4f * unit;
                AddLine(parts, color, x, top, x, bottom);
                AddLine(parts, color, x + 2f, top, x + 2f, bottom);
            } else if (StringTable5.Lookup(-843786251).Equals(token)) {
                float top = TextUtils.MeasureExtent(inner, Direction2.UpLogical);
                float bottom = top + height - 2f * unit;
                float x = left - 3f * unit;
                AddLine(parts, color, x, top, x, bottom);
                AddLine(parts, color, x, top, x + 3f * unit, top);
            } else if (StringTable5.Lookup(-843786357).Equals(token)) {
                float top = TextUtils.MeasureExtent(inner, Direction2.UpLogical);
                float bottom = top + height - 3f * unit;
                float x = left - 3f * unit;
                AddLine(parts, color, x, top, x, bottom);
                AddLine(parts, color, x, bottom, x + 3f * unit, bottom);
            } else if (StringTable5.Lookup(-843786321).Equals(token)) {
                float axis = pen.Y - font.GetFontSize() / 4f;
                float x = left;
                float below = Math.Abs(TextUtils.MeasureExtent(inner, Direction2.Down) - axis);
                float above = Math.Abs(TextUtils.MeasureExtent(inner, Direction2.UpLogical) - axis);
                height = Math.Max(above, below);
                float tipX = x + height * 0.2588f;
                float half = height * 0.9659f;
                // The point is at x on the axis and the arms open to the right, the mirror of the
                // closing angle.
                AddLine(parts, color, x, axis, tipX, axis + half);
                AddLine(parts, color, x, axis, tipX, axis - half);
            } else if (StringTable5.Lookup(-844751364).Equals(token) || StringTable5.Lookup(-843788221).Equals(token)) {
                float axis = pen.Y - font.GetFontSize() / 4f;
                float x = left;
                float below = Math.Abs(TextUtils.MeasureExtent(inner, Direction2.Down) - axis);
                float above = Math.Abs(TextUtils.MeasureExtent(inner, Direction2.UpLogical) - axis);
                height = Math.Max(above, below);
                float dx = height * 0.2588f;
                float dy = height * 0.9659f;
                // With height 20, dx is 5.176, so the stroke runs from x - 5.176 below the axis to
                // x + 5.176 above it.
                x += 2f * dx;
                AddLine(parts, color, x - 3f * dx, axis + dy, x - dx, axis - dy);
            } else if (StringTable5.Lookup(-843788202).Equals(token)) {
                float axis = pen.Y - font.GetFontSize() / 4f;
                float x = left;
                float below = Math.Abs(TextUtils.MeasureExtent(inner, Direction2.Down) - axis);
                float above = Math.Abs(TextUtils.MeasureExtent(inner, Direction2.UpLogical) - axis);
                height = Math.Max(above, below);
                float dx = height * 0.2588f;
                float dy = height * 0.9659f;
                AddLine(parts, color, x, axis - dy, x + 2f * dx, axis + dy);
            }
        }
        // Inserts the parts at the freed index; for a non-glyph item parts is empty.
        TextUtils.InsertShifted(items, parts, position);
        return parts;
    }

    private static List<CommandResult> CreateLeftDoubleBar(float x, float top, float height, Color2 color) {
        List<CommandResult> parts = new List<CommandResult>();
        // The bar starts 2 above top and ends at top + height. For top 10 and height 20, the lines
        // run from 8 to 30.
        top -= 2f;
        float bottom = top + height + 2f;
        AddLine(parts, color, x, top, x, bottom);
        x += 2f;
        AddLine(parts, color, x, top, x, bottom);
        return parts;
    }

    private static List<CommandResult> CreateRightDoubleBar(float x, float top, float height, Color2 color) {
        List<CommandResult> parts = new List<CommandResult>();
        top -= 2f;
        float bottom = top + height + 2f;
        // Right-hand bars sit 2 and 4 right of x, while left-hand ones sit at x and x + 2.
        x += 2f;
        AddLine(parts, color, x, top, x, bottom);
        x += 2f;
        AddLine(parts, color, x, top, x, bottom);
        return parts;
    }

    private static ImageElement6 CreateLeftBar(float x, float top, float height, Color2 color) {
        top -= 2f;
        float bottom = top + height + 2f;
        return graphicsFactory.CreateGradient(color, new float[] { x, top, x, bottom });
    }

    private static ImageElement6 CreateRightBar(float x, float top, float height, Color2 color) {
        top -= 2f;
        float bottom = top + height + 2f;
        x += 2f;
        return graphicsFactory.CreateGradient(color, new float[] { x, top, x, bottom });
    }

    /// <summary>
    /// A vertical stroke 4 units left of x, with 3-unit ticks pointing right at top and at top +
    /// height − 2 units.
    /// </summary>
    private static List<CommandResult> CreateLeftSquare(float x, float top, float height, Color2 color, float unit) {
        List<CommandResult> parts = new List<CommandResult>();
        float bottom = top + height - 2f * unit;
        float lineX = x - 4f * unit;
        AddLine(parts, color, lineX, top, lineX, bottom);
        AddLine(parts, color, lineX, top, lineX + 3f * unit, top);
        AddLine(parts, color, lineX, bottom, lineX + 3f * unit, bottom);
        return parts;
    }

    private static List<CommandResult> CreateRightSquare(float x, float top, float height, Color2 color, float unit) {
        List<CommandResult> parts = new List<CommandResult>();
        float bottom = top + height - 2f * unit;
        // This offset is a fixed 3, not scaled by unit; the ticks point left.
        x += 3f;
        AddLine(parts, color, x, top, x, bottom);
        AddLine(parts, color, x, top, x - 3f * unit, top);
        AddLine(parts, color, x, bottom, x - 3f * unit, bottom);
        return parts;
    }

    /// <summary>
    /// Rewrites the existing curve's four points in place. The endpoints are at x + height/5 at
    /// bottom and bottom − height, and both control points are at x, halfway up, so it bows left.
    /// For height 20, the ends are 4 right of x and the controls are 10 above bottom.
    /// </summary>
    private static CurveNode ShapeLeftParen(CurveNode curve, float x, float bottom, float height, Color2 color) {
        float half = height / 2f;
        float bulge = height / 5f;
        SlotHolder points = curve.GetPoints();
        curve.SetColor(color);
        points.SetFirstSlot(new PointCoord(x + bulge, bottom));
        points.SetFourthSlot(new PointCoord(points.GetFirstSlot().X, points.GetFirstSlot().Y - height));
        points.SetSecondSlot(new PointCoord(x, points.GetFirstSlot().Y - half));
        points.SetThirdSlot(new PointCoord(points.GetSecondSlot().X, points.GetSecondSlot().Y));
        curve.SetPoints(points);
        return curve;
    }

    private static CurveNode CreateRightParen(float x, float bottom, float height, Color2 color) {
        float half = height / 2f;
        float bulge = height / 5f;
        // Mirror of the left parenthesis: endpoints at x and controls at x + height/5, halfway up,
        // so it bows right.
        return graphicsFactory.CreatePath(x, bottom, x + bulge, bottom - half, x + bulge, bottom - half, x, bottom - height, color);
    }

    /// <summary>
    /// Draws one delimiter sized to the line height of items and appends it to items. y is the
    /// bottom for parentheses but the top for squares and bars.
    /// </summary>
    public static void AppendDelimiterGlyphs(List<CommandResult> items, float x, float y, DelimiterKind kind, Color2 color) {
        Guard3.NotNull(items, StringTable5.Lookup(-843788067));
        float height = TextUtils.GetLineHeight(items, true);
        if (kind == DelimiterKind.RDOUBLE_VERTICAL || kind == DelimiterKind.RVERTICAL) {
            // Right-hand single and double bars are drawn 2 shorter than the line height.
            height -= 2f;
        }
        switch (kind) {
        case DelimiterKind.LROUND: {
            CurveNode curve = (CurveNode)graphicsFactory.ResolveFormat(typeof(CurveNode));
            curve = ShapeLeftParen(curve, x, y, height, color);
            items.Add(ElementFactory7.CreateShape(color, new CommandResult[] { curve }));
            return;
        }
        case DelimiterKind.RROUND: {
            CurveNode curve = CreateRightParen(x, y, height, color);
            items.Add(ElementFactory7.CreateShape(color, new CommandResult[] { curve }));
            return;
        }
        // Squares here use a fixed unit of 1 instead of a font-scaled one.
        case DelimiterKind.LSQUARE:
            items.AddRange(CreateLeftSquare(x, y, height, color, 1f));
            return;
        case DelimiterKind.RSQUARE:
            items.AddRange(CreateRightSquare(x, y, height, color, 1f));
            return;
        case DelimiterKind.LVERTICAL: {
            ImageElement6 bar = CreateLeftBar(x, y, height, color);
            items.Add(ElementFactory7.CreateShape(bar.GetColor(), new CommandResult[] { bar }));
            return;
        }
        case DelimiterKind.RVERTICAL: {
            ImageElement6 bar = CreateRightBar(x, y, height, color);
            items.Add(ElementFactory7.CreateShape(bar.GetColor(), new CommandResult[] { bar }));
            return;
        }
        case DelimiterKind.LDOUBLE_VERTICAL:
            items.AddRange(CreateLeftDoubleBar(x, y, height, color));
            return;
        case DelimiterKind.RDOUBLE_VERTICAL:
            items.AddRange(CreateRightDoubleBar(x, y, height, color));
            return;
        }
        // Only the round, square, single-bar and double-bar kinds are drawn; ceiling, floor and
        // angle kinds reach this exception.
        throw new ArgumentException(StringTable5.Lookup(-843788049) + kind + StringTable5.Lookup(-843788039));
    }

    /// <summary>
    /// Returns the first table entry the text starts with, or null if none matches, including for
    /// empty text.
    /// </summary>
    private static string MatchDelimiter(string text) {
        foreach (string token in delimiterTokens) {
            if (text.StartsWith(token)) {
                return token;
            }
        }
        return null;
    }

    /// <summary>
    /// Emits one glyph of a table token at the pen and advances the pen by the font's space width.
    /// </summary>
    public static List<CommandResult> AddPlaceholderGlyph(FormulaParser.PenPosition pen, FontSpec2 font, Color2 color) {
        List<CommandResult> parts = new List<CommandResult>();
        CommandResult glyph = graphicsFactory.CreateTextLayout(StringTable5.Lookup(-844871914), color, pen.X, pen.Y, font.GetFontName(), font.GetFontStyle(), font.GetFontSize(), Alignment4.Center);
        pen.X += TextUtils.GetSpaceWidth(font.GetFont());
        parts.Add(glyph);
        return parts;
    }

    public static List<CommandResult> AddTwoPlaceholderGlyphs(FormulaParser.PenPosition pen, FontSpec2 font, Color2 color) {
        SizeF size = font.GetFont().MeasureString(StringTable5.Lookup(-844751692));
        // One third of the measured string's width; the two glyphs sit one step apart, and the pen
        // ends two steps to the right.
        float step = size.Width / 3f;
        List<CommandResult> parts = new List<CommandResult>();
        CommandResult glyph = graphicsFactory.CreateTextLayout(StringTable5.Lookup(-844871914), color, pen.X, pen.Y, font.GetFontName(), font.GetFontStyle(), font.GetFontSize(), Alignment4.Center);
        pen.X += step;
        parts.Add(glyph);
        glyph = graphicsFactory.CreateTextLayout(StringTable5.Lookup(-844871914), color, pen.X, pen.Y, font.GetFontName(), font.GetFontStyle(), font.GetFontSize(), Alignment4.Center);
        pen.X += step;
        parts.Add(glyph);
        return parts;
    }

    /// <summary>
    /// Accepts only text whose command equals the one FindClosingDelimiter counts as opening and
    /// whose remainder after five characters starts with a table token.
    /// </summary>
    public override bool CanParse(string text) {
        string command = TextScanner.ReadCommand(text);
        if (!StringTable5.Lookup(-843788087).Equals(command)) {
            return false;
        }
        return MatchDelimiter(text.Substring(5).Trim()) != null;
    }

    public override bool IsTerminal {
        get { return true; }
    }

    /// <summary>
    /// Kinds passed to AppendDelimiterGlyphs; it draws only eight of these fourteen values.
    /// </summary>
    public enum DelimiterKind : int {
        LCEIL = 0,
        RCEIL = 1,
        LFLOOR = 2,
        RFLOOR = 3,
        LANGLE = 4,
        RANGLE = 5,
        LVERTICAL = 6,
        RVERTICAL = 7,
        LDOUBLE_VERTICAL = 8,
        RDOUBLE_VERTICAL = 9,
        LROUND = 10,
        RROUND = 11,
        LSQUARE = 12,
        RSQUARE = 13,
    }
}

/*
 * Lays out a list of styled text runs inside a rectangle and then paints them through a
 * RenderContext. The constructor copies each run into a TextElement2 held in `segments`;
 * LayoutText splits those elements at row and pattern matches, measures every piece, places them
 * line by line in ArrangeLines, then moves them horizontally (AlignLines), vertically
 * (AlignVertically) and per baseline (AlignBaselines), and returns the union of the placed runs.
 * DrawText either reuses that layout or runs it itself, then draws each run, batching underlined
 * runs that share a row and drawing them last. The element list and each element's brqu rectangle
 * are shared state that every step changes in place, so positions only mean something after
 * LayoutText has run.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Drawing.Texts;

/// <summary>
/// CharacterClass implements the text layout logic.
/// </summary>
internal sealed class CharacterClass
{
    /// <summary>
    /// Stored by LayoutText or DrawText and used by every measuring helper and by ResolveFont, so
    /// those helpers only work once one of the two public methods has set it.
    /// </summary>
    private RenderContext renderContext;

    /// <summary>
    /// Passed to every MeasureTextAntiAlias call; it also decides the baseline offsets in
    /// GetBaselineOffset and the last-line shift in AlignBaselines.
    /// </summary>
    private bool antiAlias;

    /// <summary>
    /// The layout rectangle; the constructor may widen it, and ArrangeLines starts its cursor at
    /// its top-left corner and wraps at its right edge.
    /// </summary>
    private RectangleF bounds;

    /// <summary>
    /// Supplies the horizontal Alignment and the vertical LineAlignment that pick one of
    /// LayoutText's nine alignment paths.
    /// </summary>
    private PenStyle penStyle;

    /// <summary>
    /// Base font; lineHeight is measured from it, and TrySubstituteFontName falls back to its name.
    /// </summary>
    private Font font;

    /// <summary>
    /// Default line advance, used wherever a line has no measured run height yet (lineMax still
    /// float.MinValue) and as the height of empty lines.
    /// </summary>
    private float lineHeight;

    /// <summary>
    /// Multiplies every measured width in PrepareSegments.
    /// </summary>
    private float widthScale;

    /// <summary>
    /// Multiplies every measured height and lineHeight, and scales the baseline shifts in
    /// AlignBaselines.
    /// </summary>
    private float heightScale;

    /// <summary>
    /// Element list that is split, extended and shrunk in place; after PrepareSegments it holds
    /// Run, EastAsian and N (line break) elements in reading order.
    /// </summary>
    internal ArrayList segments;

    /// <summary>
    /// Set at the end of LayoutText; DrawText reads it to decide whether it must run the layout
    /// itself.
    /// </summary>
    private bool layoutDone;

    /// <summary>
    /// Set by DrawText just before it calls LayoutText; ArrangeLines then finishes by calling
    /// ReverseLines.
    /// </summary>
    private bool layoutFromDraw;

    /// <summary>
    /// Gates ReverseLine and the extra line alignment that DrawText does for Near alignment.
    /// </summary>
    private bool wrapText;

    /// <summary>
    /// When set, DrawText centers all elements if GetFirstLineCount reports that every element sits
    /// on the first line.
    /// </summary>
    private bool centerSingleLine;

    /// <summary>
    /// When null, far-east font resolution in ResolveFont and SplitFarEastRuns is skipped and
    /// IsOutlined is false; SetColor writes its Color.
    /// </summary>
    internal TextOptions textOptions;

    /// <summary>
    /// Outline settings handed to ShapeGeometry.DrawCellText; only used when IsOutlined is true.
    /// </summary>
    internal ShapeFormatMapper outlineStyle;

    internal bool enabledFlag;

    /// <summary>
    /// When set, ResolveFont reports a FontSubstitution warning to it whenever the run's font is
    /// not accepted by the font catalog.
    /// </summary>
    internal IWarningCallback warningCallback;

    /// <summary>
    /// Converts the integer rectangle to RectangleF and chains to the six-argument constructor,
    /// then stores the two extra flags that the chain does not take.
    /// </summary>
    public CharacterClass(Rectangle bounds, PenStyle penStyle, IThemeCollection runs, Font font, bool wrapText, bool breakWords, bool centerWidened, bool centerSingleLine)
        : this(new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height), penStyle, runs, font, wrapText, centerWidened)
    {
        this.breakWords = breakWords;
        this.centerSingleLine = centerSingleLine;
    }

    /// <summary>
    /// Same as the overload above but takes the rectangle as RectangleF; the two flags are set
    /// after the chained constructor has filled segments and possibly widened bounds.
    /// </summary>
    public CharacterClass(RectangleF bounds, PenStyle penStyle, IThemeCollection runs, Font font, bool wrapText, bool breakWords, bool centerWidened, bool centerSingleLine)
        : this(bounds, penStyle, runs, font, wrapText, centerWidened)
    {
        this.breakWords = breakWords;
        this.centerSingleLine = centerSingleLine;
    }

    /// <summary>
    /// Converts the integer rectangle and leaves breakWords and centerSingleLine at their defaults.
    /// </summary>
    public CharacterClass(Rectangle bounds, PenStyle penStyle, IThemeCollection runs, Font font, bool wrapText, bool centerWidened)
        : this(new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height), penStyle, runs, font, wrapText, centerWidened)
    {
    }

    /// <summary>
    /// Only checked for the last line in AlignBaselines; earlier lines are adjusted regardless of
    /// this flag.
    /// </summary>
    internal bool alignBaselines = true;

    /// <summary>
    /// When false, ArrangeLines keeps a Run that follows an EastAsian element, and the Runs after
    /// it, on the current line even if they overflow.
    /// </summary>
    internal bool breakWords = true;

    /// <summary>
    /// Chains with both scale factors set to 1, so measured sizes are used unchanged.
    /// </summary>
    public CharacterClass(RectangleF bounds, PenStyle penStyle, IThemeCollection runs, Font font, bool wrapText, bool centerWidened)
        : this(bounds, penStyle, runs, font, wrapText, 1f, 1f, centerWidened)
    {
    }

    /// <summary>
    /// Constructs an instance of CharacterClass with 
    /// the function parameters.
    /// </summary>
    /// <param name="bounds"> The bounding rectangle of the area, in which the text is layouted.</param>
    /// <param name="penStyle"> The string formatting class.</param>
    /// <param name="runs"> The segments of runs.</param>
    /// <param name="font"> The font of this text.</param>
    /// <param name="wrapText"> The wraptext flag.</param>
    /// <param name="widthScale"> The textWidth scale value.</param>
    /// <param name="heightScale"> The textHeight scale value.</param>
    /// <param name="centerWidened"> If true, the area widened for scaled runs is kept centered.</param>
    public CharacterClass(RectangleF bounds, PenStyle penStyle, IThemeCollection runs, Font font, bool wrapText, float widthScale, float heightScale, bool centerWidened)
    {
        // Stored before the loop because the widening step below edits this copy of the rectangle.
        this.bounds = bounds;
        this.penStyle = penStyle;
        // Tracks the largest run Scale so the layout width can be enlarged for scaled runs.
        var maxScale = 0f;
        segments = new ArrayList();
        for (var index = 0; index < runs.Count; index++)
        {
            var run = runs[index];
            // Each incoming run becomes a TextElement2 carrying its text, font, color, layout
            // conditions, kind and scale; PrepareSegments later splits and measures these.
            segments.Add(new TextElement2(run.Title(), run.Typeface(), run.Tint(), run.Layout(), run.Style(), run.Scale())); if (run.Scale() > maxScale)
            {
                maxScale = (float)run.Scale();
            }
        }

        this.font = font;
        this.widthScale = widthScale;
        this.heightScale = heightScale;
        this.wrapText = wrapText;
        // A largest scale above 0.95 enlarges the width by the factor maxScale + 0.1; for example
        // width 200 and maxScale 1.0 gives 220.
        if (maxScale > 0.95)
        {
            var oldWidth = this.bounds.Width; this.bounds.Width *= maxScale + 0.1f;
            if (centerWidened)
            {
                // Moves the left edge by half of the added width so the widened area keeps its
                // center; in the example above X moves left by 10.
                this.bounds.X -= (this.bounds.Width - oldWidth) / 2;
            }
        }
    }

    #region External Methods

    /// <summary>
    /// LayoutText calculates and returns the actual bounds of the text with layouted result.
    /// </summary>
    public RectangleF LayoutText(RenderContext context, bool useAntiAlias)
    {
        // Stored for the helpers below, which all measure through renderContext and antiAlias.
        this.renderContext = context;
        this.antiAlias = useAntiAlias;
        TextElement2 element; var isBitmap = false;
        // The bitmap flag only reaches AlignBaselines, where it selects the last-line shift that
        // leaves out the line gap.
        if (context is BitmapRenderer)
        {
            isBitmap = true;
        }
        // Returns an empty rectangle for zero or negative width or height before anything is
        // measured.
        if (!IsAreaValid())
        {
            return RectangleF.Empty;
        }
        // Default line height is the height of a fixed string in the base font, times heightScale.
        lineHeight = this.renderContext.MeasureString8(StringTable.xjd(-301258985), this.font).Height * heightScale;
        if (segments == null || segments.Count <= 0)
        {
            return RectangleF.Empty;
        }
        // Splits elements at rows and pattern matches and gives every element an Extent;
        // everything after relies on those extents.
        this.PrepareSegments(segments);

        // ArrangeLines always runs first; AlignLines is added for Center (center true) and Far
        // (center false); AlignVertically is added for Far (bottom) and Center (middle) line
        // alignment; AlignBaselines runs last because AlignLines and AlignVertically split
        // elements into lines by comparing brqu.Y, and per-run baseline shifts made earlier could
        // make a lowered run look like the start of a new line.
        if (penStyle.LineAlignment() == StringAlignment.Near)
        {
            if (penStyle.Alignment() == StringAlignment.Near)
            {
                ArrangeLines(segments);
                this.AlignBaselines(segments, isBitmap);
            }
            else if (penStyle.Alignment() == StringAlignment.Center)
            {
                ArrangeLines(segments);
                this.AlignLines(segments, bounds, true, 0);
                this.AlignBaselines(segments, isBitmap);
            }
            else
            {
                ArrangeLines(segments);
                this.AlignLines(segments, bounds, false, 0);
                this.AlignBaselines(segments, isBitmap);
            }
        }
        else if (penStyle.LineAlignment() == StringAlignment.Far)
        {
            if (penStyle.Alignment() == StringAlignment.Near)
            {
                ArrangeLines(segments);
                this.AlignVertically(segments, false);
                this.AlignBaselines(segments, isBitmap);
            }
            else if (penStyle.Alignment() == StringAlignment.Center)
            {
                ArrangeLines(segments);
                this.AlignLines(segments, bounds, true, 0);
                this.AlignVertically(segments, false);
                this.AlignBaselines(segments, isBitmap);
            }
            else
            {
                ArrangeLines(segments);
                this.AlignLines(segments, bounds, false, 0);
                this.AlignVertically(segments, false);
                this.AlignBaselines(segments, isBitmap);
            }
        }
        else
        {
            if (penStyle.Alignment() == StringAlignment.Near)
            {
                ArrangeLines(segments);
                this.AlignVertically(segments, true);
                this.AlignBaselines(segments, isBitmap);
            }
            else if (penStyle.Alignment() == StringAlignment.Center)
            {
                ArrangeLines(segments);
                this.AlignLines(segments, bounds, true, 0);
                this.AlignVertically(segments, true);
                this.AlignBaselines(segments, isBitmap);
            }
            else
            {
                ArrangeLines(segments);
                this.AlignLines(segments, bounds, false, 0);
                this.AlignVertically(segments, true);
                this.AlignBaselines(segments, isBitmap);
            }
        }

        // Takes the union of the rectangles of drawn element kinds only; N line-break elements
        // span the full width and are left out.
        float left = 0;
        float top = 0;
        float bottom = 0;
        float right = 0;
        bool first = true;
        for (int index = 0; index < segments.Count; index++)
        {
            element = (TextElement2)segments[index];
            if (element.Style() == TextFormatKind.Run || element.Style() == TextFormatKind.EastAsian)
            {
                if (first)
                {
                    left = element.brqu.Left;
                    top = element.brqu.Top;
                    right = element.brqu.Right;
                    bottom = element.brqu.Bottom;
                    first = false;
                }
                else
                {
                    if (element.brqu.Left < left)
                        left = element.brqu.Left;
                    if (element.brqu.Top < top)
                        top = element.brqu.Top;
                    if (element.brqu.Right > right)
                        right = element.brqu.Right;
                    if (element.brqu.Bottom > bottom)
                        bottom = element.brqu.Bottom;
                }
            }
        }

        layoutDone = true;

        // Width and height are rounded up to whole pixels while left and top stay fractional; a
        // span of 120.3 gives 121.
        int width = DrawingUtils.CeilingToInt(right - left);
        int height = DrawingUtils.CeilingToInt(bottom - top);
        return new RectangleF(left, top, width, height);
    }

    /// <summary>
    /// Walks the elements in order and stops at the first one whose top lies more than half a pixel
    /// below the first element's top plus its own height, returning the number of elements looked
    /// at including that one; if none is lower it returns the total count.
    /// </summary>
    private int GetFirstLineCount()
    {
        float firstY = 0;
        int count = 0;
        foreach (TextElement2 element in this.segments)
        {
            if (count == 0)
            {
                firstY = element.brqu.Y;
            }
            else if (element.brqu.Y + 0.5f > firstY + element.brqu.Height)
            {
                count++;
                return count;
            }
            count++;
        }
        return count;
    }

    /// <summary>
    /// DrawText paints the characters at their layouted positions, layouting them first if needed.
    /// </summary>
    public void DrawText(RenderContext context, bool useAntiAlias)
    {
        // Stored again because DrawText may be called without LayoutText, and GetBaselineOffset
        // reads this field.
        antiAlias = useAntiAlias;
        // Before a fresh layout, every element's rectangle is moved to the bounds origin; the
        // block after the loop runs every time.
        if (!layoutDone)
        foreach (TextElement2 element in segments)
        {
            element.brqu.X = bounds.X;
            element.brqu.Y = bounds.Y;
        }

        {
            // Holds one merged copy per row of consecutive underlined runs; these are drawn after
            // all other runs.
            var underlined = new ArrayList();
            // When layout was already done the alignment below works on the stored bounds;
            // otherwise it works on the text extent that LayoutText returns.
            RectangleF area = bounds;
            if (!layoutDone)
            {
                layoutFromDraw = true;
                area = LayoutText(context, useAntiAlias);
            }
            else
            {
                // With a finished layout only the drawing context is swapped; element positions
                // are reused as they are.
                renderContext = context;
            }
            StringFormat format = null;
            float lastUnderlineY = -1;

            // For wrapped, left-aligned text the lines are pushed to the right edge of the area;
            // together with ReverseLines this puts the last run of each line at the left and the
            // first at the right.
            if (wrapText)
            {
                if (penStyle.Alignment() == StringAlignment.Near)
                {
                    AlignLines(segments, area, false, 0);
                }
            }

            // Centering only happens when there is more than one element and GetFirstLineCount
            // equals the element count.
            if (centerSingleLine)
            {
                if (segments.Count > 1)
                {
                    int count = GetFirstLineCount();
                    if (count == segments.Count)
                    {
                        AlignLines(segments, area, true, 0);
                    }
                }
            }

            foreach (TextElement2 element in segments)
            {
                // N line-break elements have nothing to draw and are skipped.
                if (element.Style() == TextFormatKind.Run || element.Style() == TextFormatKind.EastAsian)
                {
                    // The font may differ from the element's typeface when ResolveFont substitutes
                    // one.
                    var runFont = GetFont(element);
                    var size = GetFontSize(runFont);
                    // Ascent in pixels is size times cell ascent over em height; for size 16, cell
                    // ascent 1600 and em height 2048 this is 12.5.
                    var ascent = size * runFont.FontFamily.GetCellAscent(runFont.Style) /
                              runFont.FontFamily.GetEmHeight(runFont.Style);
                    var lineSpacing = size * runFont.FontFamily.GetLineSpacing(runFont.Style) /
                              runFont.FontFamily.GetEmHeight(runFont.Style);
                    // Baseline is the element top, minus half of the spacing beyond the font size,
                    // plus the ascent; only the raised or lowered text below uses it.
                    var baselineY = element.brqu.Y - (lineSpacing - size) / 2f + ascent;

                    // A new typographic format is made for each element and disposed at the end of
                    // the iteration.
                    format = new StringFormat(StringFormat.GenericTypographic); var pen = element.Layout();
                    // Elements without layout conditions are drawn plainly, through the outline
                    // path, through the decoration drawer, or queued when underlined.
                    if (pen.HasNoConditions())
                    {
                        if (!element.Typeface().Underline)
                        {
                            if (IsOutlined() && outlineStyle != null)
                            {
                                // The outline path draws through ShapeGeometry with the element
                                // rectangle instead of a single point.
                                using (var cellBrush = new SolidBrush(element.Tint()))
                                    ShapeGeometry.DrawCellText(renderContext, outlineStyle, element.Title(), element.Typeface(), pen,
                                        cellBrush, element.brqu, format);
                            }
                            else
                            {
                                string text = element.Title();
                                System.Drawing.Brush brush = new SolidBrush(element.Tint());
                                // Without decoration the text is drawn at the element's top-left
                                // after adding GetBaselineOffset to the stored top, so the element
                                // rectangle keeps that offset.
                                if (!pen.Enabled())
                                {
                                    var offset = GetBaselineOffset(runFont, element.brqu);
                                    element.brqu.Y += offset;
                                    renderContext.DrawString(text, runFont, brush, element.brqu.Location, format);
                                }
                                else
                                {
                                    ErrorBarDrawer.DrawTextDecoration(renderContext, text, runFont, brush, element.brqu, format, pen, useAntiAlias);
                                }
                                brush.Dispose();
                            }
                            // Resetting the row marker makes the next underlined run open a new
                            // batch even if it is on the same row.
                            lastUnderlineY = -1;
                        }
                        else
                        {
                            var location = element.brqu.Location;
                            // An underlined run lower than the last batch's row starts a new
                            // batch; a run on the same row is appended to the last batch, so
                            // underlined runs "ab" and "cd" on one row are drawn as "abcd" from
                            // the first run's position.
                            if (location.Y > lastUnderlineY)
                            {
                                location = element.brqu.Location;
                                lastUnderlineY = location.Y;
                                // The copy has scale 0 and takes the current rectangle and extent
                                // so the batch is drawn from this run's location.
                                var copy = new TextElement2(element.Title(), element.Typeface(), element.Tint(), element.Layout(),
                                    element.Format2, 0d);
                                copy.brqu = element.brqu;
                                copy.Extent = element.Extent;
                                underlined.Add(copy);
                            }
                            else
                            {
                                int count = underlined.Count; if (count > 0)
                                {
                                    TextElement2 last = (TextElement2)underlined[count - 1];
                                    last.Title(last.Title() + element.Title());
                                }
                            }
                        }
                    }
                    else
                    {
                        var text = element.Title();
                        // Clipped or Rotated conditions draw the text upper-cased.
                        if (pen.Clipped() || pen.Rotated())
                            text = text.ToUpper();
                        var fontSize = element.Typeface().Size;
                        // Hidden enlarges the font by 1.2 and Shadowed or Filled shrink it by 0.7,
                        // so a 10 point run becomes 12 or 7 points.
                        if (pen.Hidden())
                            fontSize *= 1.2f;
                        else if (pen.Shadowed() || pen.Filled())
                            fontSize *= 0.7f;
                        var scaledFont = new Font(runFont.FontFamily, fontSize, element.Typeface().Style);
                        var location = element.brqu.Location;
                        var drawAt = new PointF(location.X, location.Y);
                        // With a non-zero Opacity value, the scaled text's top is placed so its
                        // ascent meets the run's baseline, then moved up by Opacity()/100 times
                        // the run's pixel size.
                        if (pen.Opacity() != 0)
                        {
                            var scaledSize = GetFontSize(scaledFont);
                            var scaledAscent = scaledSize * scaledFont.FontFamily.GetCellAscent(scaledFont.Style) /
                                      scaledFont.FontFamily.GetEmHeight(scaledFont.Style);
                            var delta = baselineY - scaledAscent;
                            drawAt.Y = delta - (float)(pen.Opacity() / 100 * size);
                        }
                        var brush = new SolidBrush(element.Tint());
                        // Without decoration the scaled font is drawn at the computed point; with
                        // decoration the unscaled run font and the element rectangle are passed on
                        // instead, so the scaling and offset above do not apply there.
                        if (!pen.Enabled() && !pen.Bordered())
                        {
                            renderContext.DrawString(text, scaledFont, brush, drawAt, format);
                        }
                        else
                        {
                            ErrorBarDrawer.DrawTextDecoration(renderContext, text, runFont, brush, element.brqu, format, pen, useAntiAlias);
                        }
                        brush.Dispose();
                        scaledFont.Dispose();
                    }
                    format.Dispose();
                }
            }

            // Batched underlined text is drawn after all other runs, each batch in one DrawString
            // call with its first run's font and color.
            if (underlined.Count > 0)
            {
                foreach (TextElement2 item in underlined)
                {
                    var itemFont = GetFont(item);
                    GetFontSize(itemFont);
                    var itemFormat = new StringFormat(StringFormat.GenericTypographic);
                    var itemBrush = new SolidBrush(item.Tint());
                    renderContext.DrawString(item.Title(), itemFont, itemBrush, item.brqu.Location, itemFormat);
                    itemBrush.Dispose();
                    itemFormat.Dispose();
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// GetBaselineOffset passes a font name here; the result is true when that name contains either
    /// of two table strings.
    /// </summary>
    internal static bool ContainsBreakChar(string text)
    {
        if (text.IndexOf(StringTable.xjd(-300964084)) >= 0 || text.IndexOf(StringTable.xjd(-301249868)) >= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns a vertical correction only for font names matched by ContainsBreakChar and only
    /// without anti-aliasing.
    /// </summary>
    private float GetBaselineOffset(System.Drawing.Font runFont, RectangleF area)
    {
        if (!ContainsBreakChar(runFont.Name))
        {
            return 0;
        }
        if (!antiAlias)
        {
            float offset = 0f;

            // On a bitmap renderer bold text moves up by a third of the height and regular text is
            // not moved; elsewhere bold moves up one pixel and regular text moves down a quarter
            // of the height, so a 20 pixel tall element moves down 5.
            if (renderContext is BitmapRenderer)
            {
                if (runFont.Bold)
                    offset -= area.Height / 3;
            }
            else
            {
                if (runFont.Bold)
                    offset--;
                else
                    offset = area.Height / 4;
            }

            return offset;
        }
        return 0;
    }

    /// <summary>
    /// True only when textOptions exists, has an Outline and its Name equals one table string.
    /// </summary>
    internal bool IsOutlined()
    {
        bool outlined = false;
        if (textOptions != null && textOptions.Outline != null && textOptions.Name == StringTable.xjd(-301413120))
        {
            outlined = true;
        }
        return outlined;
    }

    /// <summary>
    /// Resolves per element because each run's text decides whether a far-east or substituted font
    /// is needed.
    /// </summary>
    private Font GetFont(TextElement2 element)
    {
        return ResolveFont(element.Title(), element.Typeface());
    }

    /// <summary>
    /// Only single-character text can qualify; the name changed by TrySubstituteFontName stays
    /// local, so only the boolean result reaches the caller.
    /// </summary>
    private bool IsSpecialSymbol(string text, string fontName)
    {
        if (text.Length != 1)
        {
            return false;
        }
        int code = text[0];
        if (this.IsSymbolCode(code) && TrySubstituteFontName(text, ref fontName))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The list holds the single code 0x25C5.
    /// </summary>
    private bool IsSymbolCode(int code)
    {
        if (Array.IndexOf(new[] { 0x25C5 }, code) >= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Two stages: with textOptions set, far-east text or a special symbol switches to
    /// textOptions.FarEastName when the catalog accepts that name; otherwise, if the catalog does
    /// not accept the current name, a replacement name is looked up and a new font is made.
    /// </summary>
    private Font ResolveFont(string text, Font old)
    {
        Font farEast = old;

        bool bSpecial = this.IsSpecialSymbol(text, old.Name);
        // The non-short-circuit | means the catalog check still runs when the symbol test has
        // already decided the result.
        if (this.HasTextOptions() && (ContainsFarEastText(text) | bSpecial)
            && (FontCatalog.atnc().aucb(textOptions.FarEastName, farEast.Style, text) | bSpecial))
        {
            var measured = new MeasuredFont(textOptions.FarEastName, farEast.Size, farEast.Style);
            farEast = measured.CreateFont(true);
            return farEast;
        }

        string fontName = farEast.Name;
        if (!FontCatalog.atnc().aucb(fontName, farEast.Style, text))
        {
            // The render context is asked for a replacement first; the catalog's amyb result is
            // only used when the context returns null, and if both give nothing the original name
            // is kept.
            string sFont = renderContext.GetContext().ahfp(fontName, farEast.Style, text);
            if (sFont == null)
            {
                var ft = FontCatalog.atnc().amyb(farEast.Style, text);
                if (ft != null)
                {
                    fontName = ft.GetFontName();
                }
            }
            else
            {
                fontName = sFont;
            }

            // A new font is created and the warning is sent even when no replacement name was
            // found and the name is unchanged.
            var substituted = new MeasuredFont(fontName, farEast.Size, farEast.Style);
            farEast = substituted.CreateFont(true);
            if (warningCallback != null)
            {
                warningCallback.Warning(new WarningInfo(ExceptionType.FontSubstitution, TextHelpers.DescribeFont(farEast)));
            }
        }

        return farEast;
    }

    /// <summary>
    /// Zero or negative sizes make LayoutText return an empty rectangle.
    /// </summary>
    private bool IsAreaValid()
    {
        if (bounds.Width <= 0 || bounds.Height <= 0)
        {
            return false;
        }
        return true;
    }

    private bool HasTextOptions()
    {
        if (textOptions == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// True as soon as any single UTF-16 unit falls in a far-east range; empty text gives false.
    /// </summary>
    internal static bool ContainsFarEastText(string text)
    {
        for (var index = 0; index < text.Length; index++)
        {
            if (IsFarEastChar(text[index]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Ranges are 0x2E80 to 0x9FFF (CJK radicals through unified ideographs), 0xF900 to 0xFAFF
    /// (compatibility ideographs) and 0xFF00 to 0xFFEF (halfwidth and fullwidth forms); surrogate
    /// halves never match.
    /// </summary>
    internal static bool IsFarEastChar(char ch)
    {
        if ((ch >= 0x2e80 && ch <= 0x9FFF) || (ch >= 0xF900 && ch <= 0xFAFF) || (ch >= 0xFF00 && ch <= 0xFFEF))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Four passes over the list: split at row matches, split at a table pattern, optionally split
    /// far-east runs, then measure every element.
    /// </summary>
    private void PrepareSegments(ArrayList items)
    {
        for (var index = 0; index < items.Count; index++)
        {
            var item = (TextElement2) items[index];
            // Each piece becomes a Run and every boundary between pieces becomes an N element, all
            // inserted before the original, which is then removed; pieces ["a","b"] give Run a, N,
            // Run b.
            var lines = RegexPatterns.RowPattern.Split(item.Title());
            if (lines.Length > 1)
            {
                for (var line = 0; line < lines.Length; line++)
                {
                    // An empty piece in the middle adds no Run but still adds its N, so
                    // consecutive row matches give consecutive breaks; an empty last piece stops
                    // the loop without a trailing break.
                    if (lines[line] != string.Empty)
                    {
                        var run = new TextElement2(lines[line], item.Typeface(), item.Tint(), item.Layout(), TextFormatKind.Run, 0);
                        // Inserting at index and then incrementing keeps the original element at
                        // items[index], so the RemoveAt below drops the original and not a new
                        // piece.
                        items.Insert(index, run);
                        index++;
                    }
                    else if (lines[line] == string.Empty && line == lines.Length - 1)
                    {
                        break;
                    }
                    if (line != lines.Length - 1)
                    {
                        var lineBreak = new TextElement2(string.Empty, item.Typeface(), item.Tint(), item.Layout(), TextFormatKind.N, 0);
                        items.Insert(index, lineBreak);
                        index++;
                    }
                }
                // After removal the decrement lets the loop continue with the element that
                // followed the original; the new pieces are not split again in this pass.
                items.RemoveAt(index);
                index--;
            }
        }
        // Second pass: each match of this pattern becomes an EastAsian element and the text
        // before, between and after matches becomes Run elements, so "xAy" with a match "A" gives
        // Run "x", EastAsian "A", Run "y".
        var pattern = new Regex(StringTable.xjd(-300963981));
        for (var index = 0; index < items.Count; index++)
        {
            var item = (TextElement2) items[index];
            var matches = pattern.Matches(item.Title());
            if (matches.Count > 0)
            {
                var position = 0;
                for (var m = 0; m < matches.Count; m++)
                {
                    if (matches[m].Index > position)
                    {
                        var before = item.Title().Substring(position, matches[m].Index - position);
                        string beforeFontName = item.Typeface().Name;
                        // When TrySubstituteFontName gives another name, the piece gets a new font
                        // of that name with the original size and style.
                        if (!TrySubstituteFontName(before, ref beforeFontName))
                        {
                            var piece = new TextElement2(before, item.Typeface(), item.Tint(), item.Layout(), TextFormatKind.Run, item.Scale());
                            items.Insert(index, piece);
                        }
                        else
                        {
                            var beforeFont = new Font(beforeFontName, item.Typeface().Size, item.Typeface().Style);
                            var piece = new TextElement2(before, beforeFont, item.Tint(), item.Layout(), TextFormatKind.Run, item.Scale());
                            items.Insert(index, piece);
                        }
                        index++;
                    }
                    var matched = matches[m].Value;
                    var matchedFontName = item.Typeface().Name;
                    if (!TrySubstituteFontName(matched, ref matchedFontName))
                    {
                        var piece = new TextElement2(matched, item.Typeface(), item.Tint(), item.Layout(), TextFormatKind.EastAsian, item.Scale());
                        items.Insert(index, piece);
                    }
                    else
                    {
                        var matchedFont = new Font(matchedFontName, item.Typeface().Size, item.Typeface().Style);
                        var piece = new TextElement2(matched, matchedFont, item.Tint(), item.Layout(), TextFormatKind.EastAsian, item.Scale());
                        items.Insert(index, piece);
                    }
                    index++;
                    position = matches[m].Index + matches[m].Value.Length;
                    // Text after the last match is only added when the last match ends before the
                    // end of the text.
                    if (m == matches.Count - 1 && position <= item.Title().Length - 1)
                    {
                        var rest = item.Title().Substring(position, item.Title().Length - position);
                        string restFontName = item.Typeface().Name;
                        if (!TrySubstituteFontName(rest, ref restFontName))
                        {
                            var piece = new TextElement2(rest, item.Typeface(), item.Tint(), item.Layout(), TextFormatKind.Run, item.Scale());
                            items.Insert(index, piece);
                        }
                        else
                        {
                            var restFont = new Font(restFontName, item.Typeface().Size, item.Typeface().Style);
                            var piece = new TextElement2(rest, restFont, item.Tint(), item.Layout(), TextFormatKind.Run, item.Scale());
                            items.Insert(index, piece);
                        }
                        index++;
                    }
                }
                items.RemoveAt(index);
                index--;
            }
        }
        // Third pass only runs when textOptions is set, because font resolution for far-east text
        // needs its FarEastName.
        if (HasTextOptions())
        {
            SplitFarEastRuns(items);
        }
        for (var index = 0; index < items.Count; index++)
        {
            var item = (TextElement2) items[index];
            if (item.Style() != TextFormatKind.N)
            {
                var size = new SizeF(0f, 0f);
                var text = item.Title();
                // Scaled elements are replaced by one element per character from
                // CharUtility.Split, each measured alone, widened by Scale converted from points
                // to pixels and then scaled.
                if (item.Scale() != 0)
                {
                    foreach (CharInfo character in CharUtility.GetInstance().Split(text))
                    {
                        var piece = CharUtility.GetInstance().CodePointToString(character.Primary);
                        size = DrawingUtils.MeasureTextAntiAlias(renderContext, antiAlias, piece, GetFont(item));
                        var pieceElement = new TextElement2(piece, item.Typeface(), item.Tint(), item.Layout(), item.Style(), item.Scale());
                        items.Insert(index, pieceElement);
                        index++;
                        size.Width += DrawingUtils.PointsToPixelsDouble(item.Scale());
                        size.Width *= widthScale;
                        size.Height *= heightScale;
                        pieceElement.Extent = size;
                    }
                    // The original scaled element is removed; its per-character pieces stay in its
                    // place.
                    items.RemoveAt(index);
                    index--;
                }
                else
                    size = DrawingUtils.MeasureTextAntiAlias(renderContext, antiAlias, text, GetFont(item));

                size.Width *= widthScale;
                size.Height *= heightScale;
                item.Extent = size;
            }
            else
            {
                // N elements are measured with a fixed string in their own typeface, so a break
                // still has a height for ArrangeLines.
                var lineSize = DrawingUtils.MeasureTextAntiAlias(renderContext, antiAlias, StringTable.xjd(-301258985), item.Typeface());
                lineSize.Width *= widthScale;
                lineSize.Height *= heightScale;
                item.Extent = lineSize;
            }
        }
    }

    /// <summary>
    /// Returns true and changes fontName in two cases: the single character 0x25C5 in a font other
    /// than one table name switches to that name, and text in a second table font switches to the
    /// base font name when it is longer than one character or a single space.
    /// </summary>
    private bool TrySubstituteFontName(string text, ref string fontName)
    {
        if (text.Length == 1 && text[0] == 0x25C5 && fontName != StringTable.xjd(-300965483))
        {
            fontName = StringTable.xjd(-300965483);
            return true;
        }

        if (fontName == StringTable.xjd(-301413120))
        {
            if (text.Length != 1)
            {
                fontName = this.font.Name;
                return true;
            }
            if (text[0] == ' ')
            {
                fontName = this.font.Name;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Splits each non-empty Run into alternating non-far-east and far-east pieces, each with its
    /// own resolved font; text "ab", two far-east characters, then "c" gives three Runs.
    /// </summary>
    private void SplitFarEastRuns(ArrayList items)
    {
        for (var index = 0; index < items.Count; index++)
        {
            var item = (TextElement2) items[index];
            if (item.Style() == TextFormatKind.Run && item.Title() != null && item.Title().Length > 0)
            {
                var position = 0;
                var pending = string.Empty;
                var split = false;

                Font resolved = item.Typeface();
                for (; position < item.Title().Length; position++)
                {
                    var ch = item.Title()[position];
                    var inserted = false;
                    // A character counts as far-east here also when it is the symbol code, but the
                    // run of following far-east characters below only extends over IsFarEastChar
                    // matches.
                    var isFarEast = IsFarEastChar(ch) || IsSymbolCode((int) ch);
                    // Text gathered so far is flushed as its own Run before the far-east piece
                    // starts.
                    if (pending.Length > 0 && isFarEast)
                    {
                        inserted = true;
                        resolved = ResolveFont(pending, item.Typeface());
                        var pendingElement = new TextElement2(pending, resolved, item.Tint(), item.Layout(), TextFormatKind.Run, 0);
                        items.Insert(index++, pendingElement);
                        pending = ch + String.Empty;
                    }

                    if (isFarEast)
                    {
                        var farEastText = ch + String.Empty;
                        // The inner loop collects consecutive far-east characters and steps back
                        // one position at the first other character so the outer loop sees it.
                        position++;
                        for (; position < item.Title().Length; position++)
                        {
                            ch = item.Title()[position];
                            isFarEast = IsFarEastChar(ch);
                            if (!isFarEast)
                            {
                                position--;
                                break;
                            }
                            farEastText = farEastText + ch;
                        }
                        resolved = ResolveFont(farEastText, item.Typeface());
                        var farEastElement = new TextElement2(farEastText, resolved, item.Tint(), item.Layout(), TextFormatKind.Run, 0);
                        items.Insert(index++, farEastElement);
                        inserted = true;
                        pending = string.Empty;
                    }
                    if (inserted)
                    {
                        split = true; }
                    else
                    {
                        pending = pending + ch;
                    }
                }
                // Leftover text is only inserted when a split happened earlier; if the whole title
                // had no far-east character nothing is inserted and the original element stays.
                if (pending.Length > 0 && pending.Length < item.Title().Length)
                {
                    resolved = ResolveFont(pending, item.Typeface());
                    // The trailing piece keeps the original typeface.
                    var restElement = new TextElement2(pending, item.Typeface(), item.Tint(), item.Layout(), TextFormatKind.Run, 0);
                    items.Insert(index++, restElement);
                    split = true;
                }
                // The original is removed only when replacement pieces were inserted before it.
                if (split)
                {
                    items.RemoveAt(index);
                    index--;
                }
            }
        }
    }

    /// <summary>
    /// Returns the longest prefix that fits and the rest; null or empty gives two empty strings and
    /// a single character is returned whole without measuring.
    /// </summary>
    private string[] SplitAtWidth(string text, float maxWidth, Font measureFont)
    {
        if (text == null || text.Length < 1)
        {
            return new[] {string.Empty, string.Empty};
        }
        var parts = new string[2];
        if (text.Length == 1)
        {
            return new[] {text, string.Empty};
        }
        // Grows the prefix one character at a time and splits before the first character that
        // makes it wider than maxWidth; "abcd" where "abc" is too wide gives ["ab","cd"], and a
        // first character that is already too wide gives ["", text].
        for (var length = 1; length <= text.Length; length++)
        {
            var head = text.Substring(0, length);
            var headWidth = DrawingUtils.MeasureTextAntiAlias(renderContext, antiAlias, head, measureFont).Width;
            if (headWidth > maxWidth)
            {
                parts[0] = text.Substring(0, length - 1);
                parts[1] = text.Substring(length - 1);
                break;
            }
        }
        // When the whole text fits both entries stay null.
        return parts;
    }

    /// <summary>
    /// Places elements left to right with a cursor starting at the bounds corner; lineMax is the
    /// tallest run on the current line, and float.MinValue means none yet, so the advance falls
    /// back to lineHeight or the element's own height.
    /// </summary>
    private void ArrangeLines(ArrayList items)
    {
        var position = bounds.Location;
        var lineMax = float.MinValue;
        for (var i = 0; i < items.Count; i++)
        {
            var item = (TextElement2) items[i];
            var remaining = bounds.Right - position.X;
            if (item.Style() == TextFormatKind.N)
            {
                // A break spans the full width at the cursor's row and sends the cursor back to
                // the left edge.
                item.brqu = new RectangleF(bounds.X, position.Y, bounds.Width, item.Extent.Height); position.X = bounds.Location.X;
                TextElement2 previous = null;
                if (i > 0)
                {
                    previous = (TextElement2) items[i - 1];
                }
                // On a non-empty line that ends with an EastAsian element, the walk goes back
                // until it finds a Run, which allows the line advance, or an element at the left
                // edge, which stops it without advancing.
                if (remaining != bounds.Right - bounds.Left && previous != null && previous.Style() == TextFormatKind.EastAsian)
                {
                    var hasRun = false;
                    var back = i - 1;
                    while (i > 0)
                    {
                        previous = (TextElement2) items[back];
                        if (previous.Style() == TextFormatKind.Run)
                        {
                            hasRun = true;
                            break;
                        }
                        if (previous.brqu.X == bounds.X)
                        {
                            break;
                        }
                        back--;
                    }
                    if (hasRun)
                    {
                        position.Y = position.Y + (lineMax == float.MinValue ? item.Extent.Height : lineMax);
                    }
                }
                else
                {
                    position.Y = position.Y + (lineMax == float.MinValue ? item.Extent.Height : lineMax);
                }
                lineMax = float.MinValue;
            }
            else if (item.Style() == TextFormatKind.EastAsian)
            {
                // An EastAsian element that fits is placed and advances the cursor.
                if (item.Extent.Width <= remaining)
                {
                    item.brqu.Location = position;
                    item.brqu.Size = item.Extent;
                    position.X += item.Extent.Width;
                }
                else if (remaining != 0)
                {
                    // One that does not fit is shrunk to the remaining width, placed, and the
                    // cursor moves to the next line.
                    item.Extent.Width = remaining;
                    item.brqu.Location = position;
                    item.brqu.Size = item.Extent;
                    position.X = bounds.X;
                    position.Y = position.Y + (lineMax == float.MinValue ? lineHeight : lineMax);
                    lineMax = float.MinValue;
                }
                else
                {
                    // With no width left the element gets zero width and the cursor returns to the
                    // left edge without moving down.
                    item.Extent.Width = remaining;
                    item.brqu.Location = position;
                    item.brqu.Size = item.Extent;
                    position.X = bounds.X;
                    lineMax = float.MinValue;
                }
            }
            else if (item.Style() == TextFormatKind.Run)
            {
                TextElement2 previous = null;
                TextElement2 next = null;
                if (i > 0)
                {
                    previous = (TextElement2) items[i - 1];
                }
                if (i + 1 < items.Count)
                {
                    next = (TextElement2) items[i + 1];
                }
                // A Run not preceded by an EastAsian element is placed if it fits, wrapped exactly
                // if it fills the line, or split otherwise.
                if (previous == null || previous.Style() != TextFormatKind.EastAsian)
                {
                    if (item.Extent.Width < remaining)
                    {
                        item.brqu.Location = position;
                        item.brqu.Size = item.Extent;
                        if (lineMax < item.Extent.Height)
                        {
                            lineMax = item.Extent.Height;
                        }
                        position.X += item.Extent.Width;
                    }
                    else if (Math.Abs(item.Extent.Width - remaining) < 0.0001)
                    {
                        item.brqu.Location = position;
                        item.brqu.Size = item.Extent;
                        if (lineMax < item.Extent.Height)
                        {
                            lineMax = item.Extent.Height;
                        }
                        position.X += item.Extent.Width;
                        position.Y = position.Y + (lineMax == float.MinValue ? lineHeight : lineMax);
                        lineMax = float.MinValue;
                        if (next != null && next.Style() == TextFormatKind.N)
                        {
                            next.brqu = new RectangleF(bounds.X, position.Y, 0, lineHeight);
                            position.X = bounds.X;
                            i++;
                        }
                    }
                    else
                    {
                        // The run is split at the remaining width; a split at the left edge that
                        // leaves one side empty only moves the cursor down a line and the loop
                        // goes on to the next element.
                        var parts = this.SplitAtWidth(item.Title(), remaining, this.GetFont(item));
                        if (position.X == bounds.X && parts.Length == 2)
                        {
                            if (parts[0] == string.Empty || parts[1] == string.Empty)
                            {
                                position.X = bounds.X;
                                position.Y = position.Y + (lineMax == float.MinValue ? lineHeight : lineMax);
                                lineMax = float.MinValue;
                                continue;
                            }
                        }
                        // Nothing fits here, so the index steps back and the same run is tried
                        // again on the next line.
                        if (parts[0] == string.Empty)
                        {
                            i--;
                            if (lineMax < item.Extent.Height)
                            {
                                lineMax = item.Extent.Height;
                            }
                        }
                        else
                        {
                            // The fitting prefix is inserted before the run with the remaining
                            // width; the run keeps the rest, is measured again, and comes up next
                            // at the following index.
                            var piece = new TextElement2(parts[0], item.Typeface(), item.Tint(), item.Layout(), TextFormatKind.Run, 0);
                            piece.brqu = new RectangleF(position, new SizeF(remaining, item.Extent.Height));
                            piece.Extent = piece.brqu.Size;
                            items.Insert(i, piece);
                            item.Title(parts[1]);
                            item.Extent = DrawingUtils.MeasureTextAntiAlias(renderContext, antiAlias, item.Title(), this.GetFont(item));
                            if (lineMax < item.Extent.Height)
                            {
                                lineMax = item.Extent.Height;
                            }
                        }
                        position.X = bounds.X;
                        position.Y = position.Y + (lineMax == float.MinValue ? lineHeight : lineMax);
                        lineMax = float.MinValue;
                    }
                }
                else
                {
                    // A Run after an EastAsian element fits when breakWords is off, when it fits
                    // the remaining width, or when it overflows by less than 0.01.
                    var fits = false;
                    if (!breakWords)
                    {
                        fits = true;
                    }
                    if (item.Extent.Width <= remaining)
                    {
                        fits = true;
                    }
                    else
                    {
                        var overflow = item.Extent.Width - remaining;
                        if (overflow < 0.01f && overflow > 0)
                        {
                            fits = true;
                        }
                    }
                    if (fits)
                    {
                        // Adds the widths of the following consecutive Runs; end stops one past
                        // the last Run counted or at the Run whose width pushed the total over the
                        // remaining width.
                        var total = item.Extent.Width;
                        var end = i + 1;
                        for (; end < items.Count && next.Style() == TextFormatKind.Run; end++)
                        {
                            next = (TextElement2) items[end];
                            if (next.Style() != TextFormatKind.Run)
                            {
                                break;
                            }
                            total += next.Extent.Width;
                            if (total > remaining)
                            {
                                break;
                            }
                        }
                        // The whole group from i to end is placed on the current line; the
                        // decrement cancels the loop's increment so the element at end is handled
                        // next.
                        if (total <= remaining || !breakWords)
                        {
                            for (; i < end; i++)
                            {
                                next = (TextElement2) items[i];
                                next.brqu.Location = position;
                                next.brqu.Size = next.Extent;
                                if (lineMax < next.Extent.Height)
                                {
                                    lineMax = next.Extent.Height;
                                }
                                position.X += next.Extent.Width;
                            }
                            i--;
                        }
                        else
                        {
                            // A group that exactly fills the line is placed and the cursor moves
                            // down by the last placed element's height.
                            if (Math.Abs(total - remaining) < 0.0001)
                            {
                                for (; i < end; i++)
                                {
                                    next = (TextElement2) items[i];
                                    next.brqu.Location = position;
                                    next.brqu.Size = next.Extent;
                                    if (lineMax < next.Extent.Height)
                                    {
                                        lineMax = next.Extent.Height;
                                    }
                                    position.X += next.Extent.Width;
                                }
                                i--;
                                position.Y = position.Y + next.Extent.Height;
                                lineMax = float.MinValue;
                            }
                            else if (position.X == bounds.X)
                            {
                                for (; i < end; i++)
                                {
                                    next = (TextElement2) items[i];
                                    remaining -= next.Extent.Width;
                                    if (remaining < 0)
                                    {
                                        if (position.X == bounds.X)
                                        {
                                            var nextFont = GetFont(next);
                                            var nextParts = SplitAtWidth(next.Title(), bounds.Width, nextFont);
                                            var piece = new TextElement2(nextParts[0], nextFont, next.Tint(), item.Layout(), TextFormatKind.Run,
                                                0);
                                            piece.brqu = new RectangleF(position, new SizeF(remaining, next.Extent.Height));
                                            piece.Extent = piece.brqu.Size;
                                            items.Insert(i, piece);
                                            next.Title(nextParts[1]);
                                            next.Extent = DrawingUtils.MeasureTextAntiAlias(renderContext, antiAlias, next.Title(), nextFont);
                                            if (lineMax < next.Extent.Height)
                                            {
                                                lineMax = next.Extent.Height;
                                            }
                                            position.X = bounds.X;
                                            position.Y = position.Y + (lineMax == float.MinValue ? lineHeight : lineMax);
                                            lineMax = float.MinValue;
                                        }
                                        else
                                        {
                                            position.X = bounds.X;
                                            position.Y = position.Y + (lineMax == float.MinValue ? lineHeight : lineMax);
                                            lineMax = float.MinValue;
                                            break;
                                        }
                                    }
                                    next.brqu.Location = position;
                                    next.brqu.Size = next.Extent;
                                    if (lineMax < next.Extent.Height)
                                    {
                                        lineMax = next.Extent.Height;
                                    }
                                    position.X += next.Extent.Width;
                                }
                                i--;
                            }
                            else
                            {
                                // Not at the left edge, the cursor moves to a new line and the
                                // same run is tried again there.
                                position.X = bounds.X;
                                position.Y = position.Y + (lineMax == float.MinValue ? lineHeight : lineMax);
                                lineMax = float.MinValue;
                                i--;
                            }
                        }
                    }
                    else
                    {
                        // A run that does not fit starts a new line with lineMax set to its
                        // height, then follows the same place, exact-fit or split rules as above.
                        position.X = bounds.X;
                        position.Y = position.Y + (lineMax == float.MinValue ? lineHeight : lineMax);
                        lineMax = item.Extent.Height;

                        remaining = bounds.Right - position.X;
                        if (item.Extent.Width < remaining)
                        {
                            item.brqu.Location = position;
                            item.brqu.Size = item.Extent;
                            position.X += item.Extent.Width;
                        }
                        else if (Math.Abs(item.Extent.Width - remaining) < 0.0001)
                        {
                            item.brqu.Location = position;
                            item.brqu.Size = item.Extent;
                            position.X = bounds.X;
                            position.Y = position.Y + (lineMax == float.MinValue ? lineHeight : lineMax);
                            lineMax = float.MinValue;
                        }
                        else
                        {
                            var itemFont = GetFont(item);
                            var parts = SplitAtWidth(item.Title(), remaining, itemFont);
                            if (position.X == bounds.X && parts.Length == 2)
                            {
                                if (parts[0] == string.Empty || parts[1] == string.Empty)
                                {
                                    position.X = bounds.X;
                                    position.Y = position.Y + (lineMax == float.MinValue ? lineHeight : lineMax);
                                    lineMax = float.MinValue;
                                    continue;
                                }
                            }
                            if (parts[0] == string.Empty)
                            {
                                i--;
                                if (lineMax < item.Extent.Height)
                                {
                                    lineMax = item.Extent.Height;
                                }
                            }
                            else
                            {
                                var piece = new TextElement2(parts[0], itemFont, item.Tint(), item.Layout(), TextFormatKind.Run, 0);
                                piece.brqu = new RectangleF(position, new SizeF(remaining, item.Extent.Height));
                                piece.Extent = piece.brqu.Size;
                                items.Insert(i, piece);
                                item.Title(parts[1]);
                                item.Extent = DrawingUtils.MeasureTextAntiAlias(renderContext, antiAlias, item.Title(), itemFont);
                                if (lineMax < item.Extent.Height)
                                {
                                    lineMax = item.Extent.Height;
                                }
                                position.X = bounds.X;
                                position.Y = position.Y + (lineMax == float.MinValue ? lineHeight : lineMax);
                                lineMax = float.MinValue;
                            }
                        }
                    }
                }
            }
        }
        // Only a layout started from DrawText reverses the order within lines.
        if (layoutFromDraw)
        {
            ReverseLines(items);
        }
    }

    /// <summary>
    /// Groups the non-break elements into lines wherever brqu.Y increases, sums their Extent
    /// widths, and adds a shift to X of every element in the line, including breaks inside its
    /// index range.
    /// </summary>
    private void AlignLines(ArrayList items, RectangleF area, bool center, int startIndex)
    {
        float lineWidth = 0;
        var lineStart = startIndex;
        var lastY = float.MaxValue;
        for (var index = 0; index < items.Count; index++)
        {
            var item = (TextElement2) items[index];
            if (item.Style() != TextFormatKind.N)
            {
                if (item.brqu.Y > lastY)
                {
                    // EastAsian elements after the line's last Run are taken out of the line
                    // width, so trailing pieces do not change the alignment.
                    for (var back = index - 1; back > lineStart; back--)
                    {
                        var trailing = (TextElement2) items[back];
                        if (trailing.Style() == TextFormatKind.Run)
                        {
                            break;
                        }
                        if (trailing.Style() == TextFormatKind.EastAsian)
                        {
                            lineWidth -= trailing.Extent.Width;
                        }
                    }

                    // Shift is relative to area.Width only, since elements already start at the
                    // left edge: area width 200 and line width 120 give 40 when centered and 80
                    // when right-aligned.
                    float shift = 0;
                    if (center)
                    {
                        shift = (area.Width - lineWidth) / 2;
                    }
                    else
                    {
                        shift = area.Width - lineWidth;
                    }
                    // The line is shifted when the first element of the next line is reached; the
                    // last line is handled after the loop.
                    for (var k = lineStart; k < index; k++)
                    {
                        ((TextElement2) items[k]).brqu.X += shift;
                    }
                    lineWidth = 0;
                    lineStart = index;
                }
                lineWidth += item.Extent.Width;
                lastY = item.brqu.Y;
            }
        }
        // The last line has no following line to trigger it, so its trailing EastAsian width is
        // removed and it is shifted here.
        for (var back = items.Count - 1; back > lineStart; back--)
        {
            var trailing = (TextElement2) items[back];
            if (trailing.Style() == TextFormatKind.Run)
            {
                break;
            }
            if (trailing.Style() == TextFormatKind.EastAsian)
            {
                lineWidth -= trailing.Extent.Width;
            }
        }
        float lastShift = 0;
        if (center)
        {
            lastShift = (area.Width - lineWidth) / 2;
        }
        else
        {
            lastShift = area.Width - lineWidth;
        }
        for (var k = lineStart; k < items.Count; k++)
        {
            ((TextElement2) items[k]).brqu.X += lastShift;
        }
    }

    /// <summary>
    /// For each line of Run elements, finds the tallest run and moves shorter runs down so their
    /// baselines approach the tallest run's baseline.
    /// </summary>
    private void AlignBaselines(ArrayList items, bool isBitmap)
    {
        Font tallestFont;
        var lineStart = 0;
        // Runs within one pixel of the tallest height are left in place.
        float tolerance = 1f;
        var minHeight = float.MaxValue;
        var maxHeight = float.MinValue;
        var lastY = float.MaxValue;
        TextElement2 tallest = null;

        for (var index = 0; index < items.Count; index++)
        {
            var item = (TextElement2) items[index];
            if (item.Style() == TextFormatKind.Run)
            {
                if (item.brqu.Y > lastY)
                {
                    // A line is only adjusted when its runs have different heights.
                    if (minHeight != maxHeight)
                    {
                        tallestFont = GetFont(tallest);
                        var tallestSize = GetFontSize(tallestFont);
                        var ascent = tallestSize * tallestFont.FontFamily.GetCellAscent(tallestFont.Style) /
                                  tallestFont.FontFamily.GetEmHeight(tallestFont.Style);
                        var descent = tallestSize * tallestFont.FontFamily.GetCellDescent(tallestFont.Style) /
                                  tallestFont.FontFamily.GetEmHeight(tallestFont.Style);
                        // Gap is the font's line spacing minus ascent and descent, all in pixels.
                        float gap = tallestSize * tallestFont.FontFamily.GetLineSpacing(tallestFont.Style) /
                            tallestFont.FontFamily.GetEmHeight(tallestFont.Style) - ascent - descent;
                        for (var k = lineStart; k < index; k++)
                        {
                            var other = (TextElement2)items[k];
                            if (other.Style() == TextFormatKind.Run && other.brqu.Height + tolerance < maxHeight)
                            {
                                var otherFont = GetFont(other);
                                var otherSize = GetFontSize(otherFont);
                                var otherAscent = otherSize * otherFont.FontFamily.GetCellAscent(otherFont.Style) /
                                          otherFont.FontFamily.GetEmHeight(otherFont.Style);

                                // Earlier lines shift by the full ascent difference minus the gap;
                                // tallest ascent 20, other ascent 12 and gap 2 give 6 pixels times
                                // heightScale.
                                other.brqu.Y += (ascent - otherAscent - gap) * heightScale;
                            }
                        }
                    }
                    lineStart = index;
                    minHeight = float.MaxValue;
                    maxHeight = float.MinValue;
                }
                lastY = item.brqu.Y;
                if (item.Extent.Height < minHeight)
                {
                    minHeight = item.Extent.Height;
                }
                if (item.Extent.Height > maxHeight)
                {
                    maxHeight = item.Extent.Height;
                    tallest = item;
                }
            }
        }
        // The last line is adjusted only when alignBaselines is set and its heights differ.
        if (minHeight != maxHeight && minHeight != float.MaxValue && maxHeight != float.MinValue && tallest != null && alignBaselines)
        {
            var lastFont = GetFont(tallest);
            var lastSize = GetFontSize(lastFont);
            var ascent = lastSize * lastFont.FontFamily.GetCellAscent(lastFont.Style) /
                      lastFont.FontFamily.GetEmHeight(lastFont.Style);
            float descent = lastSize * lastFont.FontFamily.GetCellDescent(lastFont.Style) /
                            lastFont.FontFamily.GetEmHeight(lastFont.Style);
            float gap = lastSize * lastFont.FontFamily.GetLineSpacing(lastFont.Style) /
                lastFont.FontFamily.GetEmHeight(lastFont.Style) - ascent - descent;
            for (var index = lineStart; index < items.Count; index++)
            {
                var item = (TextElement2) items[index];
                if (item.Style() == TextFormatKind.Run && item.brqu.Height + tolerance < maxHeight)
                {
                    var itemFont = GetFont(item);
                    var itemSize = GetFontSize(itemFont);
                    var itemAscent = itemSize * itemFont.FontFamily.GetCellAscent(itemFont.Style) /
                                itemFont.FontFamily.GetEmHeight(itemFont.Style);
                    // The last line uses half the difference, and anti-aliased or bitmap output
                    // leaves out the gap: the numbers above give 4 with anti-aliasing and 3
                    // without.
                    if (antiAlias || isBitmap)
                    {
                        item.brqu.Y += (ascent - itemAscent) / 2 * heightScale;
                    }
                    else
                    {
                        item.brqu.Y += (ascent - itemAscent - gap) / 2 * heightScale;
                    }
                    // Runs in one table font get one more pixel downward except on a bitmap
                    // renderer.
                    if (item.Typeface().Name == StringTable.xjd(-300965483) && !(renderContext is BitmapRenderer))
                    {
                        item.brqu.Y += 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Walks the elements from last to first adding line heights, then moves every element down by
    /// the free space, or half of it when centering.
    /// </summary>
    private void AlignVertically(ArrayList items, bool center)
    {
        var totalHeight = 0.0f;
        var lineMax = float.MinValue;
        var lastY = float.MinValue;
        TextElement2 item;
        for (var index = items.Count - 1; index >= 0; index--)
        {
            item = (TextElement2) items[index];
            if (item.Style() == TextFormatKind.N)
            {
                // A break adds the height of the line after it when that line starts with a Run,
                // otherwise one lineHeight for an empty line; breaks at the end add nothing.
                if (index < items.Count - 1)
                {
                    if (((TextElement2)items[index + 1]).Style() == TextFormatKind.Run)
                    {
                        totalHeight += lineMax;
                    }
                    else
                    {
                        totalHeight += lineHeight;
                    }
                }
                lineMax = float.MinValue;
                lastY = float.MinValue;
            }
            else if (item.Style() == TextFormatKind.Run)
            {
                // Walking backwards, a Run with a smaller Y than the one after it starts an
                // earlier line, so the finished line's height is added.
                if (item.brqu.Y < lastY)
                {
                    totalHeight += lineMax;
                    lineMax = float.MinValue;
                }
                lastY = item.brqu.Y;
                if (item.Extent.Height > lineMax)
                {
                    lineMax = item.Extent.Height;
                }
            }
        }
        if (lineMax != float.MinValue)
        {
            totalHeight += lineMax;
        }
        // Bounds height 100 and total 40 give an offset of 30 when centered and 60 when aligned to
        // the bottom.
        float offset;
        if (center)
        {
            offset = (bounds.Height - totalHeight) / 2f;
        }
        else
        {
            offset = bounds.Height - totalHeight;
        }
        for (var index = items.Count - 1; index >= 0; index--)
        {
            ((TextElement2) items[index]).brqu.Y += offset;
        }
    }

    /// <summary>
    /// Splits the elements into lines at Y increases and at break elements, leaving the breaks out,
    /// and hands each line's index range to ReverseLine.
    /// </summary>
    private void ReverseLines(ArrayList items)
    {
        var lineStart = 0;
        var lastY = float.MaxValue;
        for (var index = 0; index < items.Count; index++)
        {
            var item = (TextElement2) items[index];
            if (item.Style() != TextFormatKind.N)
            {
                if (item.brqu.Y > lastY)
                {
                    if (index - 1 >= lineStart)
                    {
                        ReverseLine(items, lineStart, index - 1);
                    }
                    lineStart = index;
                }
                lastY = item.brqu.Y;
            }
            else
            {
                if (index - 1 >= lineStart)
                {
                    ReverseLine(items, lineStart, index - 1);
                }
                lineStart = index + 1;
                lastY = item.brqu.Y;
            }
        }
        // The last line has no following break or Y change, so it is reversed after the loop.
        ReverseLine(items, lineStart, items.Count - 1);
    }

    /// <summary>
    /// When wrapText is set, places the line's elements from its last Run back to the start from
    /// the left bounds edge onward using each element's width, so runs A (30) and B (20) become B
    /// at the left and A 20 pixels further right; elements after the last Run are not moved.
    /// </summary>
    private void ReverseLine(ArrayList items, int start, int end)
    {
        if (wrapText)
        {
            var left = bounds.Left;
            var last = end;
            for (; last >= start && last >= 0; last--)
            {
                if (((TextElement2) items[last]).Style() == TextFormatKind.Run)
                {
                    break;
                }
            }
            for (var index = last; index >= start && index >= 0; index--)
            {
                var item = (TextElement2) items[index];
                item.brqu.X = left;
                left += item.brqu.Width;
            }
        }
    }

    /// <summary>
    /// Font size in pixels from the active settings, rounded up to a whole number and returned as
    /// float; 13.2 gives 14.
    /// </summary>
    private float GetFontSize(Font measureFont)
    {
        return (int)Math.Ceiling(renderContext.ActiveSettings().szh(measureFont));
    }

    /// <summary>
    /// Changes the text color for the next DrawText, which reads each element's Tint, and also
    /// writes it to textOptions when present.
    /// </summary>
    internal void SetColor(Color color)
    {
        if (textOptions != null)
        {
            textOptions.Color = color;
        }
        if (segments != null && segments.Count > 0)
        {
            foreach (var item in segments)
            {
                ((TextElement2) item).Tint(color);
            }
        }
    }
}

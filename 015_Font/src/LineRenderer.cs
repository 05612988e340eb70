/*
 * Lays out the shaped glyph runs of a FontContext2 as wrapped lines and draws them into a PNG at
 * 300 dpi. RenderLines converts the point size to pixels, SplitWords cuts each run after every
 * space glyph, and BuildLines packs the words greedily into lines no wider than maxWidth, with
 * each word becoming its own run. DrawLine then places the runs either from the right edge, for
 * lines that are wholly right-to-left, or in the order RunReorderer gives. DrawRun positions each
 * glyph from its advance and the offsets stored in its glyph data. All widths and positions are
 * pixels at the render size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Aspose.Font.Glyphs;
using Aspose.Font.Renderers.RenderingUtils;

internal sealed class LineRenderer
{
    FontContext2 context;

    /// <summary>
    /// Dots per inch; dividing by 72 points per inch gives the pixels-per-point scale.
    /// </summary>
    double resolution = 300d;

    public LineRenderer(FontContext2 context)
    {
        this.context = context;
    }

    public Stream RenderLines(double fontSize, LineSpacingType spacingType, int spacingValue, int maxWidth)
    {
        double size;
        int lineIndex;
        double baseline;
        List<LineInfo> lines;
        double lineStep;
        // Example: 12 pt at 300 dpi is 12 * 300 / 72 = 50 px.
        double scale = resolution / 72;
        size = fontSize * scale;
        ComputeLineHeight(spacingType, spacingValue, size);
        // Distance between baselines: with 50 px, 20 percent spacing gives 60 px, and Pixels
        // spacing of 10 also gives 60 px.
        lineStep = ComputeLineStep(spacingType, spacingValue, size);
        double left = 0;
        // The first baseline sits one font size below the top of the bitmap.
        baseline = size;
        ItemCollection2[] runs = context.GetItems();
        List<FilterChain> words = SplitWords(context.GetFont(), runs, size);
        lines = BuildLines(words, maxWidth);
        Bitmap bitmap;
        Graphics graphics;
        // The height allows one font size plus one step per line, e.g. 50 + 60 * 3 = 230 px for
        // three lines.
        bitmap = GraphicsUtil.CreateBitmap(out graphics, maxWidth, (int)(size + lineStep * lines.Count), resolution);
        for (lineIndex = 0; lineIndex < lines.Count; lineIndex++)
        {
            DrawLine(context.GetFont(), graphics, lines[lineIndex], size, left, baseline, maxWidth);
            baseline += lineStep;
        }

        graphics.Dispose();
        return GraphicsUtil.ToPngStream(bitmap, true);
    }

    private void DrawLine(Aspose.Font.Font font, Graphics graphics, LineInfo line, double size, double x, double y, int maxWidth)
    {
        // Lines made only of right-to-left runs are laid out from the right edge in stored order;
        // mixed lines are reordered and drawn left to right.
        if (IsRightToLeftLine(line))
        {
            DrawRightToLeftLine(font, graphics, line, size, x, y);
            return;
        }

        List<ItemCollection2> runs = GetOrderedRuns(line);
        double position = x;
        for (int i = 0; i < runs.Count; i++)
        {
            DrawRun(font, runs[i], graphics, size, position, y);
            // Each run starts where the previous run's total advance ends.
            position += GlyphLoader.ComputeTotalAdvance(runs[i], font.Metrics.UnitsPerEM, size);
        }
    }

    private void DrawRun(Aspose.Font.Font font, ItemCollection2 run, Graphics graphics, double size, double x, double y)
    {
        // Runs for which HasValidName is false are drawn by advances alone, ignoring the glyph
        // offsets.
        if (!run.HasValidName())
        {
            DrawSimpleRun(font, run, graphics, size, x, y);
            return;
        }

        double pen;
        double markBase;
        GlyphInfo rtlGlyph;
        GlyphInfo ltrGlyph;
        int rtlIndex;
        int ltrIndex;
        double origin;
        double runWidth;
        double rtlAdvance;
        double glyphX;
        double glyphY;
        double ltrX;
        double ltrY;
        double ltrAdvance;
        if (run.GetMetrics() == TextDirection.RightToLeft)
        {
            runWidth = GlyphLoader.ComputeTotalAdvance(run, font.Metrics.UnitsPerEM, size);
            // Right-to-left: the pen starts at the run's right edge and moves left before each
            // non-mark glyph is drawn.
            pen = x + runWidth;
            markBase = pen;
            for (rtlIndex = 0; rtlIndex < run.ItemCount(); rtlIndex++)
            {
                rtlGlyph = run[rtlIndex];
                double offsetX;
                double offsetY;
                GlyphLoader.ScaleCoordinates(rtlGlyph.GlyphData().GetLevelB(), rtlGlyph.GlyphData().GetLevelC(), font.Metrics.UnitsPerEM, size, out offsetX, out offsetY);
                rtlAdvance = GlyphLoader.ScaleRatio(rtlGlyph.GlyphData().GetLevelA(), font.Metrics.UnitsPerEM, size);
                // Glyphs for which IsClassThreeGlyph holds are drawn at the origin of the last
                // non-mark glyph and do not move the pen.
                if (GlyphLoader.IsClassThreeGlyph(font as Aspose.Font.Ttf.TtfFont, rtlGlyph.GlyphId()))
                {
                    origin = markBase;
                }
                else
                {
                    pen -= rtlAdvance;
                    origin = markBase = pen;
                }

                // Right-to-left runs take their offsets from LevelB and LevelC and add the
                // vertical offset to y.
                glyphX = origin + offsetX;
                glyphY = y + offsetY;
                DrawGlyph(font, size, graphics, rtlGlyph.GlyphId(), glyphX, glyphY);
            }

            return;
        }

        pen = x;
        markBase = x;
        for (ltrIndex = 0; ltrIndex < run.ItemCount(); ltrIndex++)
        {
            ltrGlyph = run[ltrIndex];
            double offsetX;
            double offsetY;
            // Left-to-right runs take their offsets from LevelD and LevelE, the values
            // ContextualSubstitution adjusts when it attaches marks.
            GlyphLoader.ScaleCoordinates(ltrGlyph.GlyphData().GetLevelD(), ltrGlyph.GlyphData().GetLevelE(), font.Metrics.UnitsPerEM, size, out offsetX, out offsetY);
            ltrAdvance = GlyphLoader.ScaleRatio(ltrGlyph.GlyphData().GetLevelA(), font.Metrics.UnitsPerEM, size);
            bool isMark = GlyphLoader.IsClassThreeGlyph(font as Aspose.Font.Ttf.TtfFont, ltrGlyph.GlyphId());
            ltrX = (isMark ? markBase : pen) + offsetX;
            // The vertical offset is subtracted, so a positive LevelE moves the glyph up in bitmap
            // coordinates.
            ltrY = y - offsetY;
            DrawGlyph(font, size, graphics, ltrGlyph.GlyphId(), ltrX, ltrY);
            // Only non-mark glyphs move the pen, and markBase keeps the origin of the glyph just
            // drawn: after a base drawn at 100 with advance 30, the pen is at 130 and a following
            // mark goes at 100 plus its offset.
            if (!isMark)
            {
                markBase = pen;
                pen += ltrAdvance;
            }
        }
    }

    /// <summary>
    /// Places glyphs by advance only, with every glyph on the baseline.
    /// </summary>
    private void DrawSimpleRun(Aspose.Font.Font font, ItemCollection2 run, Graphics graphics, double size, double x, double y)
    {
        double pen;
        int rtlIndex;
        int ltrIndex;
        GlyphInfo rtlGlyph;
        GlyphInfo ltrGlyph;
        if (run.GetMetrics() == TextDirection.RightToLeft)
        {
            double runWidth = GlyphLoader.ComputeTotalAdvance(run, font.Metrics.UnitsPerEM, size);
            pen = x + runWidth;
            for (rtlIndex = 0; rtlIndex < run.ItemCount(); rtlIndex++)
            {
                rtlGlyph = run[rtlIndex];
                double advance = GlyphLoader.ScaleRatio(rtlGlyph.GlyphData().GetLevelA(), font.Metrics.UnitsPerEM, size);
                // Each right-to-left glyph takes the span just left of the previous one: a run 90
                // wide starting at x 10 puts a 30-wide first glyph at 70.
                pen -= advance;
                double glyphX = pen;
                double glyphY = y;
                DrawGlyph(font, size, graphics, rtlGlyph.GlyphId(), glyphX, glyphY);
            }

            return;
        }

        pen = x;
        for (ltrIndex = 0; ltrIndex < run.ItemCount(); ltrIndex++)
        {
            ltrGlyph = run[ltrIndex];
            double advance = GlyphLoader.ScaleRatio(ltrGlyph.GlyphData().GetLevelA(), font.Metrics.UnitsPerEM, size);
            double glyphX = pen;
            double glyphY = y;
            DrawGlyph(font, size, graphics, ltrGlyph.GlyphId(), glyphX, glyphY);
            pen += advance;
        }
    }

    /// <summary>
    /// An empty line does not count as right-to-left; every run must be right-to-left and have a
    /// flags value of 1.
    /// </summary>
    private bool IsRightToLeftLine(LineInfo line)
    {
        if (line.Runs.Count == 0)
        {
            return false;
        }

        foreach (ItemCollection2 run in line.Runs)
        {
            if (run.GetMetrics() == TextDirection.RightToLeft && run.GetFlags() == 1)
            {
                continue;
            }

            return false;
        }

        return true;
    }

    private void DrawRightToLeftLine(Aspose.Font.Font font, Graphics graphics, LineInfo line, double size, double x, double y)
    {
        // Runs are placed right to left, and the first stored run ends at x plus the line width.
        double pen = x + line.Width;
        foreach (ItemCollection2 run in line.Runs)
        {
            double runWidth = GlyphLoader.ComputeTotalAdvance(run, font.Metrics.UnitsPerEM, size);
            pen -= runWidth;
            DrawRun(font, run, graphics, size, pen, y);
        }
    }

    private void DrawGlyph(Aspose.Font.Font font, double size, Graphics graphics, GlyphId glyphId, double x, double y)
    {
        // Each glyph gets its own transform built from the pixel size and its origin.
        Aspose.Font.TransformationMatrix transform = GraphicsUtil.CreateTransform(size, x, y);
        GraphicsUtil.DrawGlyph(graphics, font, glyphId, transform);
    }

    /// <summary>
    /// Greedy wrapping: a word that would push the line past maxWidth starts a new line, but only
    /// when the current line already holds a run, so a word wider than maxWidth still gets a line
    /// of its own. A maxWidth of 0 or less turns wrapping off. Example: maxWidth 100 with word
    /// widths 40, 50 and 30 gives lines of 90 and 30.
    /// </summary>
    private List<LineInfo> BuildLines(List<FilterChain> words, int maxWidth)
    {
        List<LineInfo> lines = new List<LineInfo>();
        LineInfo line = new LineInfo();
        line.Direction = words.Count > 0 ? words[0].Run.GetMetrics() : default(TextDirection);
        for (int i = 0; i < words.Count; i++)
        {
            FilterChain word = words[i];
            if (line.Runs.Count > 0 && maxWidth > 0 && line.Width + word.Width > maxWidth)
            {
                lines.Add(line);
                line = new LineInfo();
                // A new line takes its direction from the word that opens it.
                line.Direction = word.Run.GetMetrics();
            }

            ItemCollection2 run = CreateRun(word);
            line.Runs.Add(run);
            line.Width += word.Width;
        }

        if (line.Runs.Count > 0)
        {
            lines.Add(line);
        }

        return lines;
    }

    /// <summary>
    /// A space stays with the word before it and counts toward that word's width. Example: glyphs
    /// a, b, space, c, d give words of 3 and 2 glyphs. A run that ends on a space adds no empty
    /// word, because start then equals the item count.
    /// </summary>
    private List<FilterChain> SplitWords(Aspose.Font.Font font, ItemCollection2[] runs, double size)
    {
        ItemCollection2 run;
        int start;
        int glyphIndex;
        double width;
        int runIndex;
        List<FilterChain> words = new List<FilterChain>();
        for (runIndex = 0; runIndex < runs.Length; runIndex++)
        {
            run = runs[runIndex];
            start = 0;
            width = 0;
            for (glyphIndex = 0; glyphIndex < run.ItemCount(); glyphIndex++)
            {
                GlyphInfo glyph = run[glyphIndex];
                double advance = GlyphLoader.ScaleRatio(glyph.GlyphData().GetLevelA(), font.Metrics.UnitsPerEM, size);
                width += advance;
                if (IsSpace(font, glyph.GlyphId()))
                {
                    words.Add(new FilterChain() { Run = run, Start = start, Count = glyphIndex - start + 1, Width = width, EndsWithSpace = true });
                    start = glyphIndex + 1;
                    width = 0;
                }
            }

            if (start < run.ItemCount())
            {
                words.Add(new FilterChain() { Run = run, Start = start, Count = run.ItemCount() - start, Width = width, EndsWithSpace = false });
            }
        }

        return words;
    }

    private static List<ItemCollection2> GetOrderedRuns(LineInfo line)
    {
        // RunReorderer decides the left-to-right order in which the line's runs are drawn.
        return RunReorderer.ReorderRuns(line.Runs.ToArray());
    }

    /// <summary>
    /// Builds a run from CloneGlyph results for the word's glyph range, carries over the source
    /// run's owner, destination, title, mode, render options and context, and records the word as
    /// the run's filter.
    /// </summary>
    private ItemCollection2 CreateRun(FilterChain word)
    {
        List<GlyphInfo> glyphs = new List<GlyphInfo>();
        int i = 0;
        while (i < word.Count)
        {
            glyphs.Add(GlyphLoader.CloneGlyph(word.Run[word.Start + i]));
            i++;
        }

        ItemCollection2 run = new ItemCollection2(glyphs, word.Run.GetOwner(), word.Run.GetDestinationName(), word.Run.GetDestination(), word.Run.GetTitle(), word.Run.GetMode(), word.Run.GetRenderOptions());
        run.SetContext(word.Run.GetContext());
        run.SetFilter(word);
        return run;
    }

    private bool IsSpace(Aspose.Font.Font font, GlyphId glyphId)
    {
        // A glyph counts as a space when it equals the glyph that the font's encoding gives for
        // character code 32.
        return Equals(glyphId, font.Encoding.DecodeToGid(32u));
    }

    /// <summary>
    /// Pixels adds spacingValue to the size; any other type treats spacingValue as a percentage of
    /// the size, added on top.
    /// </summary>
    private static double ComputeLineHeight(LineSpacingType spacingType, int spacingValue, double size)
    {
        double height;
        if (spacingType == LineSpacingType.Pixels)
        {
            height = size + spacingValue;
        }
        else
        {
            height = (1 + spacingValue / 100.0) * size;
        }

        return height;
    }

    private double ComputeLineStep(LineSpacingType spacingType, int spacingValue, double size)
    {
        double step;
        if (spacingType == LineSpacingType.Pixels)
        {
            step = size + spacingValue;
        }
        else
        {
            step = (1 + spacingValue / 100.0) * size;
        }

        return step;
    }

    /// <summary>
    /// Formats the glyph id, position, advance, index and size with a template from StringDecoder.
    /// </summary>
    public static string FormatGlyphMetrics(GlyphId glyphId, double x, double y, double advance, int index, double size)
    {
        string text = string.Format(StringDecoder.GetString(1905192266), glyphId, x, y, advance, index, size);
        return text;
    }

    /// <summary>
    /// Width is the sum of the widths of the line's words in pixels; Runs holds one run per word.
    /// </summary>
    private sealed class LineInfo
    {
        public double Width;
        public TextDirection Direction;
        public List<ItemCollection2> Runs = new List<ItemCollection2>();

        public LineInfo()
        {
        }
    }
}

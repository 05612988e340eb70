using System;
using System.Drawing;
using System.IO;

using Aspose.Font.Glyphs;
using Aspose.Font.Ttf;

namespace Aspose.Font.Renderers
{
    /// <summary>
    /// Rendering utility functions.
    /// </summary>
    public static class RenderingUtils
    {
        /// <summary>
        /// Draws specified text to the stream.
        /// </summary>
        /// <param name="font">Aspose font.</param>
        /// <param name="text">Text to draw.</param>
        /// <param name="fontSize">Font size in points.</param>
        /// <returns>Stream containing bitmap.</returns>
        public static Stream DrawText(Aspose.Font.Font font, string text, double fontSize)
        {
            // Defaults: spacing of 20 percent of the font height and a maximum line width of 8 *
            // 120 = 960 pixels.
            return DrawText(font, text, fontSize, LineSpacingType.PercentOfFontHeight, 20, 8 * 120);
        }

        /// <summary>
        /// Draws specified text to the stream.
        /// </summary>
        /// <param name="font">Aspose font.</param>
        /// <param name="text">Text to draw.</param>
        /// <param name="fontSize">Font size in points.</param>
        /// <param name="lineSpacingType">Sets the type of spacing between lines of text.</param>
        /// <param name="lineSpacingValue">Value that represents line spacing.</param>
        /// <param name="maxWidth">Maximum line width.</param>
        /// <returns>Stream containing bitmap.</returns>
        public static Stream DrawText(Aspose.Font.Font font, string text, double fontSize, LineSpacingType lineSpacingType, int lineSpacingValue, int maxWidth)
        {
            // A null font yields a null stream rather than an exception, so callers must check the
            // result.
            if (font == null)
            {
                return null;
            }

            GraphicsUtil.VerifyGdiPlus();

            // Fonts with OpenType layout go through the glyph-run line renderer, except when the
            // text passes the name check, which falls through to per-character decoding.
            if (GlyphLoader.HasOpenTypeLayout(font)
              && !GraphicsUtil.IsNameValid((TtfFont)font, text))
            {
                LineRenderer renderer = new LineRenderer(GlyphLoader.LoadGlyphRun(font as TtfFont, text));
                return renderer.RenderLines(fontSize, lineSpacingType, lineSpacingValue, maxWidth);
            }

            uint[] codePoints;
            // Code points are preferred when the text converts; otherwise each UTF-16 char is
            // decoded on its own, so surrogate pairs would map separately.
            if (TextCodepoints.TryGetCodepoints(text, out codePoints))
            {
                return DrawText(new CodePointGlyphSource(codePoints, font), fontSize, lineSpacingType,
                  lineSpacingValue, maxWidth);
            }
            return DrawText(new TextGlyphSource(text, font), fontSize, lineSpacingType,
              lineSpacingValue, maxWidth);
        }

        /// <summary>
        /// Draws specified glyph IDs to the stream.
        /// </summary>
        /// <param name="font">Aspose font.</param>
        /// <param name="glyphIds">Glyph IDs to draw.</param>
        /// <param name="fontSize">Font size in points.</param>
        /// <returns>Stream containing bitmap.</returns>
        public static Stream DrawText(Aspose.Font.Font font, GlyphId[] glyphIds, double fontSize)
        {
            return DrawText(font, glyphIds, fontSize, LineSpacingType.PercentOfFontHeight, 20, 8 * 120);
        }

        /// <summary>
        /// Draws specified glyph IDs to the stream.
        /// </summary>
        /// <param name="font">Aspose font.</param>
        /// <param name="glyphIds">Glyph IDs to draw.</param>
        /// <param name="fontSize">Font size in points.</param>
        /// <param name="lineSpacingType">Sets the type of spacing between lines of text.</param>
        /// <param name="lineSpacingValue">Value that represents line spacing.</param>
        /// <param name="maxWidth">Maximum line width.</param>
        /// <returns>Stream containing bitmap.</returns>
        public static Stream DrawText(Aspose.Font.Font font, GlyphId[] glyphIds, double fontSize, LineSpacingType lineSpacingType, int lineSpacingValue, int maxWidth)
        {
            return DrawText(new GlyphArrayGlyphSource(font, glyphIds), fontSize, lineSpacingType,
              lineSpacingValue, maxWidth);
        }

        /// <summary>
        /// Uniform indexed access to glyph IDs, so one drawing loop serves text, code points and
        /// raw glyph arrays.
        /// </summary>
        private interface IGlyphSource
        {
            int GetCount();
            GlyphId GetGlyphId(int index);
            Font GetFont();
        }

        private sealed class TextGlyphSource : IGlyphSource
        {
            private char[] characters;
            private Font font;

            public TextGlyphSource(string text, Font f)
            {
                characters = text.ToCharArray();
                font = f;
            }

            #region IGlyphSource Members

            public int GetCount()
            {
                return characters.Length;
            }

            public Font GetFont()
            {
                return font;
            }

            public GlyphId GetGlyphId(int index)
            {
                // Returns whatever the encoding yields; a null result is treated by the drawing
                // loop as a break in kerning, not drawn.
                return this.font.Encoding.DecodeToGid(characters[index]);
            }

            #endregion IGlyphSource Members
        }

        private sealed class GlyphArrayGlyphSource : IGlyphSource
        {
            private GlyphId[] glyphIds;
            private Font font;

            public GlyphArrayGlyphSource(Font f, GlyphId[] gids)
            {
                // The array is kept by reference, so later changes by the caller show up in
                // rendering.
                this.glyphIds = gids;
                this.font = f;
            }

            #region IGlyphSource Members

            public int GetCount()
            {
                return glyphIds.Length;
            }

            public Font GetFont()
            {
                return font;
            }

            public GlyphId GetGlyphId(int index)
            {
                return this.glyphIds[index];
            }

            #endregion IGlyphSource Members
        }

        private sealed class CodePointGlyphSource : IGlyphSource
        {
            private uint[] codePoints;
            private Font font;

            public CodePointGlyphSource(uint[] cp, Font f)
            {
                this.codePoints = cp;
                this.font = f;
            }

            #region IGlyphSource Members

            public int GetCount()
            {
                return codePoints.Length;
            }

            public Font GetFont()
            {
                return font;
            }

            public GlyphId GetGlyphId(int index)
            {
                // Decodes one full code point, unlike TextGlyphSource which decodes single chars.
                return this.font.Encoding.DecodeToGid(codePoints[index]);
            }

            #endregion
        }

        /// <summary>
        /// Sets the type of spacing between lines of text.
        /// </summary>
        public enum LineSpacingType
        {
            /// <summary>
            /// Pixels.
            /// </summary>
            Pixels,
            /// <summary>
            /// Percent of font height.
            /// </summary>
            PercentOfFontHeight
        }

        /// <summary>
        /// Lays glyphs left to right at 300 dpi, wrapping when a glyph or the word after a space
        /// would pass the bitmap width, and grows the bitmap one line at a time.
        /// </summary>
        private static Stream DrawText(IGlyphSource text, double fontSize, LineSpacingType lineSpacingType, int lineSpacingValue, int maxWidth)
        {
            Font font = text.GetFont();

            const double dpiX = 300; //resolution X 

            // Points to pixels at 300 dpi: 300 / 72 ≈ 4.1667, so 12 pt becomes 50 pixels.
            double kfx = dpiX / 72;

            #region -- Calculate Offsets --

            double fontSizeInPixels = fontSize * kfx;

            // calculate the offset for each line
            double lineOffset;
            if (lineSpacingType == LineSpacingType.Pixels)
            {
                // With 50-pixel glyphs and a value of 10, lines are 60 pixels apart.
                lineOffset = fontSizeInPixels + lineSpacingValue;
            }
            else
            {
                // With 50-pixel glyphs and the default 20 percent, lines are 1.2 * 50 = 60 pixels
                // apart.
                lineOffset = (1 + lineSpacingValue / 100.0) * fontSizeInPixels;
            }

            #endregion

            #region -- Draw --

            // The first baseline sits one font height down, leaving room for ascenders on the top
            // line.
            double currentWidth = fontSizeInPixels;
            double currentX = 0;
            // The space glyph is looked up once and compared by value in the loop.
            GlyphId sp = font.Encoding.DecodeToGid(0x20);
            GlyphId prev = null;
            // Always zero; used as the x reset when a glyph wraps.
            var currentY = currentX;
            var currentWidth1 = currentWidth;
            Graphics graph;
            // Initial height fits one line plus one line offset; it is enlarged on each wrap.
            Bitmap target = GraphicsUtil.CreateBitmap(out graph, maxWidth, (int)(fontSizeInPixels + lineOffset), dpiX);

            bool hasPixel = false;

            for (int i = 0; i < text.GetCount(); i++)
            {
                GlyphId gid = text.GetGlyphId(i);
                // Undecodable entries are skipped and clear prev, so no kerning is applied across
                // the gap.
                if (gid == null)
                {
                    prev = null;
                    continue;
                }

                Glyph glyph = font.GetGlyphById(gid);
                // Kerning is added before the overflow test, so a wrapped glyph still carries
                // kerning from the glyph on the previous line.
                double kerning = GetKerning(prev, gid, glyph, font, fontSizeInPixels);
                currentX += kerning;

                // Advance converted from font units: a 1000-unit advance in a 2048-unit source at
                // 50 pixels is about 24.4 pixels.
                double width = glyph.WidthVectorX / glyph.SourceResolution * fontSizeInPixels;

                // Wraps when this glyph would pass the right edge; the bitmap is regrown so the
                // new line has room below it.
                if (currentX + width > target.Width)
                {
                    currentWidth1 += lineOffset;
                    currentX = currentY;

                    target = RegrowBitmap(ref graph, target, (int)(currentWidth1 + lineOffset));
                }

                // A space whose following word would not fit ends the line and is not drawn, so
                // the next line starts without a leading space.
                if (gid.Equals(sp) && currentX + GetLookahedAdv(i, text, fontSizeInPixels, sp) >= target.Width)
                {
                    // do some special handling of the space character:
                    // if it's at the end of the line, it should be completely skipped.
                    // Otherwise it should be drawn.
                    currentX = 0;
                    currentWidth1 += lineOffset;
                    target = RegrowBitmap(ref graph, target, (int)(currentWidth1 + lineOffset));
                }
                else
                {
                    TransformationMatrix glyphMatrix = GraphicsUtil.
                      CreateTransform(fontSizeInPixels, currentX, currentWidth1);
                    // Drawing at baseline currentWidth1, which is the accumulated line position
                    // rather than a width.
                    GraphicsUtil.DrawGlyph(graph, font, gid, glyphMatrix);
                    if (!hasPixel)
                    {
                        // Tells the PNG conversion that at least one glyph was drawn.
                        hasPixel = true;
                    }

                    currentX += width;
                }

                // Set for skipped spaces too, so the next glyph kerns against the space.
                prev = gid;
            }

            #endregion

            graph.Dispose();
            return GraphicsUtil.ToPngStream(target, hasPixel);
        }

        /// <summary>
        /// Grows the bitmap and releases the previous drawing surface and bitmap when replaced.
        /// </summary>
        private static Bitmap RegrowBitmap(ref Graphics graph, Bitmap target, int height)
        {
            Graphics oldGraph = graph;
            Bitmap result = GraphicsUtil.CreateBitmap(out graph, target, height);
            if (!ReferenceEquals(oldGraph, graph))
            {
                oldGraph.Dispose();
            }
            if (!ReferenceEquals(target, result))
            {
                target.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Gets the total advance width of the glyphs from the specified index up to the next occurrence of the specified glyph.
        /// </summary>
        /// <param name="index">Index of the first glyph in the subsequence.</param>
        /// <param name="decodedString">Source of the glyphs.</param>
        /// <param name="fontSizeInPixels">Size of the font in pixels.</param>
        /// <param name="gid">Id of glyph being looked for after the first glyph of the subsequence.</param>
        /// <returns>Total advance width in pixels, including kerning.</returns>
        private static double GetLookahedAdv(int index, IGlyphSource decodedString, double fontSizeInPixels, GlyphId gid)
        {
            // Sums advance and kerning from the glyph at index up to, but not including, the next
            // occurrence of gid.
            double advWidth = 0;
            GlyphId p = null;

            // The end index is the next gid, or the end of the source if none follows.
            int j = return_j(index, decodedString, gid);
            for (int i = index; i < j; ++i)
            {
                GlyphId id = decodedString.GetGlyphId(i);
                if (id != null)
                {
                    Glyph glyph = decodedString.GetFont().GetGlyphById(id);
                    advWidth += glyph.WidthVectorX / glyph.SourceResolution * fontSizeInPixels;

                    double d = GetKerning(p, id, glyph, decodedString.GetFont(), fontSizeInPixels);
                    advWidth += d;
                }

                // Null IDs reset p, so kerning does not bridge undecodable entries.
                p = id;
            }

            return advWidth;
        }

        /// <summary>
        /// Search starts after index so the glyph at index itself, usually the space, is not
        /// matched.
        /// </summary>
        private static int return_j(int index, IGlyphSource str, GlyphId gid)
        {
            for (int i = index + 1; i < str.GetCount(); ++i)
            {
                GlyphId id = str.GetGlyphId(i);
                if (id == null)
                {
                    continue;
                }

                // Compared by value, since decoding returns a new GlyphId instance on each call.
                if (id.Equals(gid))
                {
                    return i;
                }
            }

            return str.GetCount();
        }

        private static double GetKerning(GlyphId prev, GlyphId current, Glyph currentGlyph, Font font, double fontSizeInPixels)
        {
            // The first glyph and glyphs after a gap get no kerning.
            if (prev == null)
            {
                return 0;
            }

            // Kerning is scaled by the current glyph's source resolution, like the advance width.
            return font.Metrics.GetKerningValue(prev, current)
              / currentGlyph.SourceResolution * fontSizeInPixels;
        }
    }
}

/*
 * Writes text-drawing commands for one string into a content stream. DrawText expands tabs,
 * chooses a render mode for the current font and decides between glyph output and plain character
 * output. RenderText then opens a text block, selects the font, positions the text and picks a
 * mode for bold text. It writes either glyph runs or characters and closes the block. Between
 * calls the renderer keeps the open-block flag, the last matrix, the last position and a pending
 * operator. Because of this, consecutive strings can be placed with a short relative move instead
 * of a full matrix.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace DraneZo
{
    /// <summary>
    /// Holds the open-block flag, last matrix, last position and pending operator across calls.
    /// BeginRender resets the matrix and operator whenever a new block starts.
    /// </summary>
    internal sealed class TextRenderer2
    {
        private readonly RenderContext4 context;
        private readonly ContentStreamWriter4 writer;
        private bool isTextBlockOpen;
        private float lastX;
        private float lastY;
        private IPathBuilder4 lastMatrix;
        private string pendingOperator;

        internal TextRenderer2(RenderContext4 context, ContentStreamWriter4 writer)
        {
            this.context = context;
            this.writer = writer;
        }

        internal void DrawText(string value, PointF position, IList<TextNode> nodes)
        {
            string text = ExpandTabs(value);

            Context7 renderMode;
            // Uses the host's per-font render mode when the map has an entry for the current
            // font's key. Otherwise the host's default mode applies.
            if (context.GetHost().ejdn().gagc(context.GetEnvironment().__nbb4e4400fd47125570dfa427().__n092c27a427ebce69285c14b6()))
                renderMode = context.GetHost().ejdn()[context.GetEnvironment().__nbb4e4400fd47125570dfa427().__n092c27a427ebce69285c14b6()];
            else
                renderMode = context.GetHost().ejdo();

            bool useGlyphs = true;
            // With flag 1 set, glyphs are used only for non-ASCII text, so "abc" is written as
            // plain characters. When glyphs are needed and neither flag 2 nor flag 4 is set,
            // DoNotRender is added to the mode.
            if (PairMaps<int, int>.HasFlag((int)renderMode, 1))
            {
                useGlyphs = !DataHelpers.IsAscii(text);
                if (useGlyphs && !PairMaps<int, int>.HasFlag((int)renderMode, 4) && !PairMaps<int, int>.HasFlag((int)renderMode, 2))
                    renderMode |= Context7.DoNotRender;
            }

            IFontMetrics fontMetrics = ((ValueHolder12<IFontMetrics>)context.GetEnvironment().__nbb4e4400fd47125570dfa427()).GetValue();
            // The layout type follows useGlyphs. RenderText later casts it to PdfFontWriter for
            // glyphs and to CharMappingStream otherwise.
            GlyphLayoutBase layout = context.GetDocumentWriter().cqcx(fontMetrics, context.GetEnvironment().__n935296b8f788b308e41247f2(), useGlyphs, renderMode);

            // A scale of 1 leaves the text matrix unscaled.
            RenderText(text, layout, position, 1, useGlyphs, nodes);
        }

        private void RenderText(string text, GlyphLayoutBase layout, PointF position, float scale, bool useGlyphs, IList<TextNode> nodes)
        {
            // Does nothing if a block is already open. RenderText always closes the block at its
            // end.
            BeginRender();

            context.GetEnvironment().fnxj(layout);
            context.GetEnvironment().fnxk();

            SetTextMatrix(layout, position, scale);
            // Non-bold text gets mode 0. Bold text gets mode 2 when a fill color is set and mode 1
            // otherwise.
            if (!layout.IsBold())
            {
                context.GetEnvironment().fnxl(0);
            }
            else
            {
                Color color = ((IColorProvider)context.GetEnvironment().__ne7e7be21053bb64580b6f0d8()).FillColor();
                if (color != Color.Empty)
                {
                    context.GetEnvironment().fnxl(2);
                }
                else
                {
                    context.GetEnvironment().fnxl(1);
                }

                if (layout.IsBold())
                {
                    // The extra width is one thirtieth of the font size, so 12 gives 0.4.
                    float fontSize = context.GetEnvironment().__n1165a85bea730469be525ab2() / 30;
                    writer.WriteTextLine(StringDecoder2.GetString(1580245748), ContentWriter8.FormatNumber(fontSize));
                    context.GetEnvironment().fnxi(color, true);
                }
            }
            if (useGlyphs)
            {
                bool hasSpaceKerning = WriteGlyphRuns(text, (PdfFontWriter)layout, nodes);

                bool hasCharSpacing = context.GetEnvironment().__n8d1871164c7bc2d05494d85d() != 0;
                // The stored x position is advanced by the text's advance width only when no space
                // kerning or character spacing occurred. The next SetTextMatrix compares its new
                // position with this value.
                if (!hasSpaceKerning && !hasCharSpacing)
                    lastX += ((ValueHolder12<IFontMetrics>)context.GetEnvironment().__nbb4e4400fd47125570dfa427()).GetValue().GetAdvance(text, context.GetEnvironment().__n1165a85bea730469be525ab2());
            }
            else
            {
                WriteCharacters(text, (CharMappingStream)layout);
            }

            EndRender();
        }

        internal void BeginRender()
        {
            // Returning early keeps a second call from writing another opening line while a block
            // is open.
            if (isTextBlockOpen) return;

            writer.WriteTextLine(StringDecoder2.GetString(1580250140));

            isTextBlockOpen = true;
            // A new block starts with the default pending operator and the options' current matrix
            // as the reference for relative moves.
            pendingOperator = StringDecoder2.GetString(1580250135);
            lastMatrix = ((IGraphicsFactory)context.GetOptions()).GetMatrix();
        }

        internal void EndRender()
        {
            // Closing twice writes nothing the second time.
            if (!isTextBlockOpen) return;

            writer.WriteTextLine(StringDecoder2.GetString(1580271668));
            isTextBlockOpen = false;
        }

        private void SetTextMatrix(GlyphLayoutBase layout, PointF position, float scale)
        {
            // The scale is appended to the matrix before any comparison is made, so the
            // comparisons see the final values.
            IPathBuilder4 matrix = CreateTextMatrix(layout, position);
            matrix.LineTo(scale, scale, MatrixOrderKind.Append);
            // If either matrix is skewed or not flipped in y, no relative move is possible, and
            // the full matrix is written and stored.
            if (!IsSimpleScale(matrix) || !IsSimpleScale(lastMatrix))
            {
                WriteMatrix(matrix);
                StorePosition(matrix);
                lastMatrix = matrix;
                return;
            }

            // Nothing is written when the new origin equals the stored position. This includes the
            // case where the previous run's advance already moved the stored x to this point.
            if (matrix.GetRadius() == lastX && matrix.GetAngle() == lastY)
            {
                return;
            }

            // The offsets are taken from the last matrix written, not from the advanced stored
            // position. Going from (100, 700) to (100, 714) gives x 0 and y 14.
            float x = matrix.GetRadius() - lastMatrix.GetRadius();
            float y = matrix.GetAngle() - lastMatrix.GetAngle();

            // A pure vertical move only updates the environment value when it differs. It then
            // switches the pending operator, which is written after the next run.
            if (x == 0)
            {
                if (y != context.GetEnvironment().fnxf())
                {
                    context.GetEnvironment().fnxm(y);
                }
                pendingOperator = StringDecoder2.GetString(1580704890);
            }
            else if (y == context.GetEnvironment().fnxf())
            {
                // y is negated because the text matrix flips the y axis.
                writer.WriteTextLine(StringDecoder2.GetString(1580250158), ContentWriter8.FormatNumber(x), ContentWriter8.FormatNumber(-y));
            }
            else
            {
                writer.WriteTextLine(StringDecoder2.GetString(1580250169), ContentWriter8.FormatNumber(x), ContentWriter8.FormatNumber(-y));
                context.GetEnvironment().fnxg(y);
            }
            StorePosition(matrix);
            lastMatrix = matrix;
        }

        private void WriteMatrix(IPathBuilder4 matrix)
        {
            writer.WriteResource(matrix, StringDecoder2.GetString(1580250312));
        }

        private static bool IsSimpleScale(IPathBuilder4 matrix)
        {
            // True only for the components 1, 0, 0 and -1, which means no skew and a flipped y
            // axis.
            return matrix.__nd0eee9346fea667d016dede8() == 1 && matrix.GetY() == 0 &&
                matrix.GetWidth() == 0 && matrix.GetHeight() == -1;
        }

        private IPathBuilder4 CreateTextMatrix(GlyphLayoutBase layout, PointF position)
        {
            // Fixed-pitch layouts get a non-zero skew term. Their matrices therefore fail
            // IsSimpleScale, and a full matrix is written every time.
            float skew = layout.IsFixedPitch() ? 0.34906584f : 0;
            return ((IGraphicsFactory)context.GetOptions()).SetMatrix(
                1, 0, skew, -1,
                position.X, position.Y);
        }

        private void StorePosition(IPathBuilder4 matrix)
        {
            lastX = matrix.GetRadius();
            lastY = matrix.GetAngle();
        }

        /// <summary>
        /// Returns true if any node reported space kerning when it was written.
        /// </summary>
        private bool WriteGlyphRuns(string text, PdfFontWriter fontWriter, IList<TextNode> nodes)
        {
            writer.WriteTextLine(StringDecoder2.GetString(1580709942));

            bool hasSpaceKerning = false;

            if (fontWriter.Name().IndexOf(StringDecoder2.GetString(1580250307)) != -1)
            {
                text = text.Replace(StringDecoder2.GetString(1580484433), StringDecoder2.GetString(1580484456));
                text = text.Replace(StringDecoder2.GetString(1580484477), StringDecoder2.GetString(1580484468));
                text = text.Replace(StringDecoder2.GetString(1580484361), StringDecoder2.GetString(1580484352));
                text = text.Replace(StringDecoder2.GetString(1580484373), StringDecoder2.GetString(1580484396));
            }

            // Each node is written between two decoded lines and followed by a formatted offset of
            // its y value times -1000 divided by the font size. For y 2 and size 10 that offset is
            // -200.
            for (int i = 0; i < nodes.Count; i++)
            {
                TextNode k = nodes[i];

                writer.WriteText(StringDecoder2.GetString(1580704169));
                hasSpaceKerning |= fontWriter.WriteGlyphRef(k, writer.GetPdfWriter());
                writer.WriteTextLine(StringDecoder2.GetString(1580704161));

                string tmp = string.Format(Resources2.Culture, StringDecoder2.GetString(1580725153), k.GetY() * -1000 / context.GetEnvironment().__n1165a85bea730469be525ab2());
                writer.WriteTextLine(tmp);
            }

            writer.WriteTextLine(StringDecoder2.GetString(1580709332));
            // The pending operator is written after the run and then reset to the default. This
            // way a vertical move applies to one run only.
            writer.WriteTextLine(pendingOperator);
            pendingOperator = StringDecoder2.GetString(1580250135);

            return hasSpaceKerning;
        }

        private void WriteCharacters(string text, CharacterSetBase characterSet)
        {
            writer.WriteTextLine(StringDecoder2.GetString(1580709942));
            writer.WriteText(StringDecoder2.GetString(1580704169));
            // The characters are recorded in the character set before the text itself is written.
            characterSet.AddCharacters(text);
            writer.WriteNameValue(text);
            writer.WriteTextLine(StringDecoder2.GetString(1580704161));

            writer.WriteTextLine(StringDecoder2.GetString(1580709332));
            writer.WriteTextLine(pendingOperator);
            pendingOperator = StringDecoder2.GetString(1580250135);
        }

        private string ExpandTabs(string value)
        {
            // A string without tabs is returned as it is, with no builder rented.
            if (value.IndexOf('\t') == -1)
            {
                return value;
            }

            StringBuilder sb = StringBuilderPool.Rent();
            // Builds the replacement from the host's tab width in spaces. With a width of 4,
            // "a\tb" becomes "a    b", and a width of 0 removes tabs entirely.
            for (int i = 0; i < context.GetHost().ejdq(); i++)
            {
                sb.Append(' ');
            }
            string tabString = sb.ToString();

            sb = StringBuilderPool.Rent();
            foreach (char c in value)
            {
                if (c == '\t')
                {
                    sb.Append(tabString);
                }
                else
                {
                    sb.Append(c);
                }
            }
            string text = sb.ToString();
            StringBuilderPool.Return(sb);

            return text;
        }

    }
}

/*
 * Builds lists of text-drawing operators. One list is for rotated text whose base operators come
 * from XmlOperatorBuilder. The other is for a field appearance: it resolves a font, wraps the text
 * to the available width and emits one positioned ShowText per line. Both place text by rotation,
 * with exact cases for 0, 90, 180 and 270 degrees and a general rotation matrix for any other
 * angle. EnsureTextCursor supplies a fallback cursor whenever font lookup leaves none.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DraneZo;
using Operators = DraneZo.Operators;

internal sealed class TextOperatorBuilder {

    internal List<Operator> BuildRotatedText(string textWatermark, string contextString, Rectangle pageRect, Rectangle watermarkRect, double rotation, Rectangle graphicRect, IDocumentNodeMap resources, Rectangle block, DocumentContext document) {
        Operator cm;
        double x1 = 0.0;
        double y1 = 0.0;
        double lineSpacing = 0.0;

        XmlOperatorBuilder tt = new XmlOperatorBuilder(document, watermarkRect, true, resources, block, rotation);
        tt.ProcessNode(textWatermark, contextString);
        List<Operator> operators = tt.GetOperators();
        List<Operator> invOperators = new List<Operator>();

        // The switch compares exact doubles, so 90.0 takes the quarter-turn branch while 90.4
        // falls through to the general matrix.
        switch (rotation) {
        case 0.0:
            invOperators.Add(new Operators.MoveTextPosition(pageRect.LLX + x1, pageRect.LLY + y1));
            break;
        case 90.0:
            invOperators.Add(new Operators.ConcatenateMatrix(0.0, 1.0, -1.0, 0.0, 0.0, 0.0));
            // The matrix (0, 1, -1, 0) turns the axes a quarter turn, so the start point uses LLY
            // as its x and the negated LLX minus the height as its y.
            invOperators.Add(new Operators.MoveTextPosition(pageRect.LLY + x1, 0.0 - pageRect.LLX - pageRect.Height));
            break;
        case 180.0:
            invOperators.Add(new Operators.ConcatenateMatrix(-1.0, 0.0, 0.0, -1.0, 0.0, 0.0));
            invOperators.Add(new Operators.MoveTextPosition(0.0 - pageRect.URX + x1, 0.0 - pageRect.URY + y1 + lineSpacing));
            break;
        case 270.0:
            invOperators.Add(new Operators.ConcatenateMatrix(0.0, -1.0, 1.0, 0.0, 0.0, 0.0));
            invOperators.Add(new Operators.MoveTextPosition(0.0 - pageRect.URY + x1, pageRect.URX - pageRect.Height));
            break;
        default: {
                // The angle is rounded to whole degrees first. For 45.4 this gives 45, so cos and
                // sin are both about 0.7071, and the x translation is center.X minus Width / 2.1
                // times 0.7071.
                double radians = System.Math.Round(rotation) * System.Math.PI / 180.0;
                double cos = System.Math.Cos(radians);
                double sin = System.Math.Sin(radians);
                Point center = pageRect.Center();
                cm = new Operators.ConcatenateMatrix(new Matrix(cos, sin, 0.0 - sin, cos, center.X - graphicRect.Width / 2.1 * cos, center.Y - graphicRect.Height / 2.1 * sin));
                invOperators.Add(cm);
                break;
            }
        }

        // Inserted at index 1, so the positioning comes after the first operator the builder
        // returned instead of before it.
        operators.InsertRange(1, invOperators);
        return operators;
    }

    /// <summary>
    /// Asks the font host for a cursor only when there is a host and no cursor yet. If that still
    /// yields none, it falls back to an empty string object created for the document.
    /// </summary>
    private ITextCursor EnsureTextCursor(IChannelState document, IFontHost fontHost, string text, ITextCursor cursor) {
        if (fontHost != null && cursor == null) {
            FontResolver8.CanUseFontWithContext(fontHost, text, new ToggleStateValue(true), out cursor);
        }

        return cursor ?? PdfObjectFactory.CreateStringObjectFromText(string.Empty, (DocumentContext)document);
    }

    internal List<Operator> BuildFieldAppearance(string documentText, Rectangle watermarkRect, string fontName, double size, HorizontalAlignment horizontalAlignment, DraneZo.Annotations.Justification justification, DraneZo.Annotations.Border border, Rectangle block, IDocumentNodeMap resources, IChannelState document, double rotation, bool addSpaces) {
        // The list opens with BT and is closed with ET just before returning, with all font,
        // position and text operators between them.
        List<Operator> list = new List<Operator> { new Operators.BT() };
        // Providers are tried in the given order: standard, cached, then resolver. The resulting
        // cursor, font host and alias drive all measuring and the font operator.
        FontResolver8.TryProviders(new IFontLookup[] { new StandardFontProvider2(fontName), new CachedFontLoader(fontName), new FontResolver6() }, CommonHelpers.RemoveControlChars(documentText), resources, FontFlags3.Default, true, DraneZo.Annotations.Annotation.UseFontSubset, out ITextCursor cursor, out IFontHost fontHost, out string fontAlias);
        cursor = EnsureTextCursor(document, fontHost, CommonHelpers.RemoveControlChars(documentText), cursor);
        list.Add(new Operators.SelectFont(fontAlias, size));
        double textWidth = fontHost.MeasureText(cursor, size);
        double num = 0.0;
        // The vertical start sits at the rectangle's height less the border width, or at the full
        // height when there is no border.
        double num2 = -(border != null ? border.Width : 0) + watermarkRect.Height;
        // A padding of 2 is used on the left and right. With width 100 and text width 40, Center
        // gives 2 + 30 = 32 and Right gives 58.
        double num3 = 2.0;
        switch (horizontalAlignment) {
        default:
            break;
        case HorizontalAlignment.Left:
            num = num3;
            break;
        case HorizontalAlignment.Right:
            num = watermarkRect.Width - num3 - textWidth;
            break;
        case HorizontalAlignment.Center:
            num = num3 + (watermarkRect.Width - textWidth) / 2.0;
            break;
        }

        double maxWidth = watermarkRect.Width;
        switch (rotation) {
        case 0.0:
            list.Add(new Operators.MoveTextPosition(watermarkRect.LLX + num, watermarkRect.LLY + num2));
            break;
        case 90.0:
            list.Add(new Operators.ConcatenateMatrix(0.0, 1.0, -1.0, 0.0, 0.0, 0.0));
            list.Add(new Operators.MoveTextPosition(watermarkRect.LLY + num, 0.0 - watermarkRect.LLX));
            // At 90 and 270 degrees the text runs along the rectangle's height, so that height
            // minus both paddings becomes the wrapping width.
            maxWidth = watermarkRect.Height - 2.0 * num3;
            break;
        case 180.0:
            list.Add(new Operators.ConcatenateMatrix(-1.0, 0.0, 0.0, -1.0, 0.0, 0.0));
            list.Add(new Operators.MoveTextPosition(0.0 - watermarkRect.URX + num, 0.0 - watermarkRect.URY + num2 + num3));
            break;
        case 270.0:
            list.Add(new Operators.ConcatenateMatrix(0.0, -1.0, 1.0, 0.0, 0.0, 0.0));
            list.Add(new Operators.MoveTextPosition(0.0 - watermarkRect.URY + num, watermarkRect.URX));
            maxWidth = watermarkRect.Height - 2.0 * num3;
            break;
        default: {
                // For other angles the block rectangle replaces the field rectangle, so its center
                // and size set the matrix.
                watermarkRect = block;
                double radians = System.Math.Round(rotation) * System.Math.PI / 180.0;
                double cos = System.Math.Cos(radians);
                double sin = System.Math.Sin(radians);
                Point center = watermarkRect.Center();
                Matrix matrix = new Matrix(cos, sin, 0.0 - sin, cos, center.X - block.Width / 2.1 * cos, center.Y - block.Height / 2.1 * sin);
                list.Add(new Operators.ConcatenateMatrix(matrix));
                break;
            }
        }

        List<string> list2 = new List<string>();
        string[] array = documentText.Split('\r', '\n');
        foreach (string text in array) {
            string[] array2 = text.Split(' ');
            List<TextChunk> list3 = new List<TextChunk>();
            string[] array3 = array2;
            foreach (string text2 in array3) {
                // A word wider than the width minus padding is broken into single characters. Only
                // the last character keeps the trailing space, so the pieces rejoin into the word.
                if (fontHost.MeasureText(text2, size) + num3 * 2.0 > maxWidth) {
                    for (int j = 0; j < text2.Length; j++) {
                        list3.Add(new TextChunk(text2[j].ToString(), j == text2.Length - 1));
                    }
                }
                else {
                    list3.Add(new TextChunk(text2, true));
                }
            }

            StringBuilder stringBuilder = new StringBuilder();
            foreach (TextChunk item in list3) {
                // Greedy fill: when adding the chunk would overflow, the line so far is stored
                // without its trailing space and a new line starts with this chunk.
                if (fontHost.MeasureText(stringBuilder?.ToString() + item.GetText(), size) + num3 * 2.0 > maxWidth) {
                    list2.Add(stringBuilder.ToString().TrimEnd());
                    stringBuilder.Clear();
                }

                stringBuilder.Append(item.GetText());
                if (item.HasTrailingSpace()) {
                    stringBuilder.Append(' ');
                }
            }

            if (stringBuilder.Length > 0) {
                list2.Add(stringBuilder.ToString().TrimEnd());
            }
        }

        int count = 0;
        double num6 = 0.0;
        foreach (string item2 in list2) {
            // Each line moves down by the font size, plus 2.38 more after the first line; with
            // size 10 this gives -10 and then -12.38.
            double num7 = -size;
            if (count > 0) {
                num7 -= 2.38;
            }

            fontHost.TryGetSpan(item2, out cursor, null);
            cursor = EnsureTextCursor(document, fontHost, CommonHelpers.RemoveControlChars(documentText), cursor);
            double num8 = num3;
            double textWidth2 = fontHost.MeasureText(item2, size);
            // Justification applies only to single-line text; wrapped lines all start at the
            // padding.
            if (list2.Count == 1) {
                switch (justification) {
                case DraneZo.Annotations.Justification.Center:
                    num8 = (maxWidth - textWidth2) / 2.0;
                    break;
                case DraneZo.Annotations.Justification.Right:
                    num8 = maxWidth - num3 - textWidth2;
                    break;
                }
            }

            // num6 keeps the x already moved, so each move is relative. A centred line at 30 moves
            // 30; for wrapped text, the first line moves 2 and later lines move 0.
            double num9 = num8 - num6;
            num6 += num9;
            list.Add(new Operators.MoveTextPosition(num9, num7));
            string line = cursor.ReadLine();
            bool atEnd = cursor.IsAtEnd();
            IStringOps state = cursor.GetState();
            int? channelValue;
            // Channel value and generation stay null when the cursor has no such object. Both feed
            // the SignatureKey used to show the line.
            if (cursor.__nc60cc3f67e48acf5ebd0111e() == null) {
                channelValue = null;
            }
            else {
                channelValue = cursor.__nc60cc3f67e48acf5ebd0111e().__n36ed031f86baed71a7a0b0b7();
            }

            int? generation;
            if (cursor.__nc60cc3f67e48acf5ebd0111e() == null) {
                generation = null;
            }
            else {
                generation = cursor.__nc60cc3f67e48acf5ebd0111e().Generation();
            }

            list.Add(new Operators.ShowText(-1, new TextPainter2(new SignatureKey(line, atEnd, state, channelValue, generation))));
            count++;
        }

        list.Add(new Operators.ET());
        return list;
    }

    /// <summary>
    /// A piece of a line, plus whether a space follows it when lines are put together.
    /// </summary>
    private sealed class TextChunk {

        private string text;

        private bool trailingSpace;

        public TextChunk(string str, bool trailingSpace) {
            text = str;
            this.trailingSpace = trailingSpace;
        }

        public string GetText() {
            return text;
        }

        public bool HasTrailingSpace() {
            return trailingSpace;
        }
    }
}

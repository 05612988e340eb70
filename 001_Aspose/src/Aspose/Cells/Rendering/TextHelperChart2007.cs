using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;

namespace Aspose.Cells.Rendering
{
#if CORE_CLR
#pragma warning disable 1691
#pragma warning disable 3021
#pragma warning disable 1591
#pragma warning disable 0612
#pragma warning disable 4014
#pragma warning disable 3005
#pragma warning disable 8981
#pragma warning disable 809
#pragma warning disable 1573
#pragma warning disable 465
#pragma warning disable 168
#endif
    #region Aspose.Cells.Rendering
        internal struct TextHelperChart2007
        {
            public static void RenderText(AbstractGraphics g, Rectangle rect, String text, int rotation, System.Drawing.Font font,
                Color fontColor, TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, int vertType, TextDirectionType directoryType)
            {
                RectangleF newRect = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
                TextHelperChart2007.RenderText(g, newRect, text, rotation, font, fontColor, horizontalAlignment, verticalAlignment, vertType, directoryType);
            }
            public static void RenderText(AbstractGraphics g, RectangleF rect, String text, int rotation, System.Drawing.Font font,
                Color fontColor, TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, int vertType, TextDirectionType directoryType)
            {
                StringFormat sf = new StringFormat();
                sf.Alignment = GetStringAlignment(horizontalAlignment);
                sf.LineAlignment = GetStringAlignment(verticalAlignment);
                if (vertType == 0)
                {
                    GraphicsState gs = null;
                    Brush fontBrush = new SolidBrush(fontColor);
                    switch (Math.Abs(rotation))
                    {
                        case 0:
                            g.DrawString(text, font, fontBrush, rect, sf);
                            break;
                        case 90:
                            gs = g.Save();
                            g.TranslateTransform(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
                            g.RotateTransform(-rotation);

                            rect = new RectangleF(-rect.Height / 2, -rect.Width / 2, rect.Height, rect.Width);
                            g.DrawString(text, font, fontBrush, rect, sf);


                            g.Restore(gs);
                            break;
                        default:
                            gs = g.Save();

                            var newMaxLineWidth = Math.Sqrt(Math.Pow(rect.Width, 2) + Math.Pow(rect.Height, 2));
                            sf.FormatFlags = StringFormatFlags.NoWrap;//need trim
                            var textBarSize = g.MeasureString(text, font, (int)newMaxLineWidth, sf);
                            g.TranslateTransform(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
                            g.RotateTransform(-rotation);

                            var newRect = new RectangleF(-textBarSize.Width / 2, -textBarSize.Height / 2, textBarSize.Width, textBarSize.Height);
                            g.DrawString(text, font, fontBrush, newRect, sf);
                            g.Restore(gs);
                            break;
                    }
                    fontBrush.Dispose();

                }
                else
                {
                    //for vertical chart 
                    RenderStackedText(g, text, font, fontColor, rect.X, rect.Y, rect.Width, rect.Height, vertType, directoryType, null);

                }
                sf.Dispose();
            }
            public static Size GetTextBorderSize(AbstractGraphics g, String text, int rotation, System.Drawing.Font font, Size layoutArea,
                TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, int vertType, bool isCallByPdf)
            {
                SizeF newLayoutArea = new SizeF(layoutArea.Width, layoutArea.Height);
                return GetTextBorderSize(g, text, rotation, font, newLayoutArea, horizontalAlignment, verticalAlignment, vertType, isCallByPdf);
            }

            public static Size GetTextBorderSize(AbstractGraphics g, String text, int rotation, System.Drawing.Font font, SizeF layoutArea,
                TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, int vertType, bool isCallByPdf)
            {
                if(text.EndsWith("\n"))
                {
                    text = text + " ";
                }
                if (vertType == 0)
                {
                    switch (Math.Abs(rotation))
                    {
                        case 0:
                            return GetTextSize(g, text, font, layoutArea, horizontalAlignment, verticalAlignment, 0);

                        case 90:
                            //10062 Add widthBuffer
                            int widthBuffer = 1;
                            Size tempCodeSize90 = GetTextSize(g, text, font, new SizeF(((int)layoutArea.Height) + widthBuffer, ((int)layoutArea.Width)),
                                horizontalAlignment, verticalAlignment, 0);
                            return new Size(tempCodeSize90.Height, tempCodeSize90.Width);

                        default:
                            SizeF textSize = string.IsNullOrEmpty(text) ? SizeF.Empty : UtilDrawing.MeasureString(g, isCallByPdf, text, font, new StringFormat(StringFormat.GenericTypographic));
                            return GetTranslateSize(textSize, layoutArea, Math.Abs(rotation));
                    }
                }
                else
                {
                    float currLineHeight = 0f;
                    float currLineWidth = 0f;
                    float totalHeight = 0f;
                    float totalWidth = 0f;
                    float maxLineHeight = 0f;
                    int appendCharNum = 0;
                    for (int i = 0; i < text.Length; i++)
                    {
                        if (text[i] == '\n')
                        {

                            SizeF sz = UtilDrawing.ToSizeF(GetTextSize(g, GetCharNotIsNewline(text), font));
                            if (currLineHeight == 0f)
                                currLineHeight = sz.Height;
                            if (currLineHeight > maxLineHeight)
                                maxLineHeight = currLineHeight;

                            totalWidth += sz.Width;
                            currLineHeight = 0f;
                            currLineWidth = 0f;
                            totalHeight++;

                        }
                        else
                        {
                            SizeF exactSize = GetExactTextSize(g, text[i].ToString(), font);
                            SizeF newTextSize = UtilDrawing.ToSizeF(GetTextSize(g, text[i].ToString(), font));
                            if (RenderingUtil.IsCharNeedRotateInVertical(text[i]) || (vertType == 2 && !RenderingUtil.IsEastAsiaChar(text[i])))
                            {
                                newTextSize = new SizeF(newTextSize.Height, exactSize.Width);
                            }
                            else
                            {
                                newTextSize.Height = exactSize.Height * 0.95f;
                            }

                            if (newTextSize.Width > currLineWidth)
                            {
                                currLineWidth = newTextSize.Width;
                            }


                            if (currLineHeight + newTextSize.Height <= layoutArea.Height || appendCharNum == 0)
                            {
                                currLineHeight += newTextSize.Height;
                                if (totalHeight == 0)
                                    maxLineHeight += newTextSize.Height;

                                if (i == text.Length - 1)
                                {
                                    if (currLineHeight > maxLineHeight)
                                        maxLineHeight = currLineHeight;
                                    totalWidth += currLineWidth;
                                }
                                appendCharNum++;
                            }
                            else
                            {
                                if (currLineHeight > maxLineHeight)
                                    maxLineHeight = currLineHeight;

                                totalWidth += currLineWidth;
                                currLineHeight = 0f;
                                currLineWidth = 0f;
                                totalHeight++;

                                i = i - 1;
                                appendCharNum = 0;
                            }
                        }

                    }
                    return new Size(UtilDrawing.ToCeilingInt(totalWidth), UtilDrawing.ToCeilingInt(maxLineHeight));
                }
            }


            internal static Size GetTextBorderSize(AbstractGraphics g, String _text, int rotation, System.Drawing.Font font, SizeF layoutArea,
    TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, int vertType, bool isCallByPdf,
    LineRender _line)
            {
                if (_line == null || _line.Width == 0 || vertType != 0)
                {
                    return GetTextBorderSize(g, _text, rotation, font, layoutArea, horizontalAlignment, verticalAlignment, vertType, isCallByPdf);
                }
                if (_text.EndsWith("\n"))
                {
                    _text = _text + " ";
                }
                switch (Math.Abs(rotation))
                {
                    case 0:
                        return GetTextSize(g, _text, font, layoutArea, horizontalAlignment, verticalAlignment, _line.Width);

                    case 90:
                        //10062 Add widthBuffer
                        int widthBuffer = 1;
                        Size tempCodeSize90 = GetTextSize(g, _text, font, new SizeF(((int)layoutArea.Height) + widthBuffer, ((int)layoutArea.Width)),
                            horizontalAlignment, verticalAlignment, _line.Width);
                        return new Size(tempCodeSize90.Height, tempCodeSize90.Width);

                    default:
                        SizeF textSize = string.IsNullOrEmpty(_text) ? SizeF.Empty : UtilDrawing.MeasureString(g, isCallByPdf, _text, font, new StringFormat(StringFormat.GenericTypographic));
                        return GetTranslateSize(textSize, layoutArea, Math.Abs(rotation));
                }
            }
            private static string GetCharNotIsNewline(string text)
            {
                for (int i = 0; i < text.Length; i++)
                {
                    if (text[i] != '\n') return text[i].ToString();
                }
                return "a";
            }
            private static Size GetTextSize(AbstractGraphics g, String text, System.Drawing.Font font, SizeF layoutArea, TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, double _lineWidth)
            {
                StringFormat sf = new StringFormat();
                if (text.EndsWith(" "))
                {
                    if (GetEndBlankCount(text) < 20)
                    {
                        sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                    }
                }
                else
                {//226235, has same character has space chart
                    if (text.IndexOf(" \n") > 0 || text.IndexOf("/\n") > 0)
                    {

                        if (_lineWidth == 0)
                        {
                            sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                        }
                    }
                }
                sf.Alignment = GetStringAlignment(horizontalAlignment);
                sf.LineAlignment = GetStringAlignment(verticalAlignment);

                //#bug39516 sometimes plotArea has -ve value when API single test, run maybe fail.
                SizeF textSize = SizeF.Empty;
                try
                {
                    if (!string.IsNullOrEmpty(text))
                    {
                        textSize = g.MeasureString(text, font, layoutArea, sf);
                    }
                }
                catch
                {
                }

                int width = UtilDrawing.ToCeilingInt(textSize.Width);
                int height = UtilDrawing.ToCeilingInt(textSize.Height);
                return new Size(width, height);
            }
            private static int GetEndBlankCount(String _src)
            {
                int _ret = 0;
                String _str = _src;
                while (_str.EndsWith(" "))
                {
                    _str = _str.Substring(0, _str.Length - 1);
                    _ret++;
                }
                return _ret;
            }
            private static Size GetTranslateSize(SizeF textSize, SizeF layoutArea, int rotation)
            {
                double radian = Math.Abs(rotation % 90) / 180D * Math.PI;
                double W = textSize.Width * Math.Cos(radian) + textSize.Height * Math.Sin(radian);
                double H = textSize.Width * Math.Sin(radian) + textSize.Height * Math.Cos(radian);
                if (W > layoutArea.Width)
                {
                    H = layoutArea.Width * H / W;
                    W = layoutArea.Width;

                }
                if (H > layoutArea.Height)
                {
                    W = layoutArea.Height * W / H;
                    H = layoutArea.Height;
                }
                return new Size(UtilDrawing.ToCeilingInt(W), UtilDrawing.ToCeilingInt(H));
            }

            internal static Size GetTextSize(AbstractGraphics g, String text, System.Drawing.Font font)
            {
                SizeF textSize = g.MeasureString(text, font);
                int width = UtilDrawing.ToCeilingInt(textSize.Width);
                int height = UtilDrawing.ToCeilingInt(textSize.Height);
                return new Size(width, height);
            }
            public static Size GetExactTextBorderSize(AbstractGraphics g, String text, int rotation, System.Drawing.Font font, Size layoutArea,
                TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, bool isCalledByPdf)
            {
                SizeF newLayout = new SizeF((int)layoutArea.Width, (int)layoutArea.Height);
                return GetExactTextBorderSize(g, text, rotation, font, newLayout, horizontalAlignment, verticalAlignment, isCalledByPdf);

            }

            public static Size
                GetExactTextBorderSize(AbstractGraphics g, String text, int rotation, System.Drawing.Font font, SizeF layoutArea,
                TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, bool isCalledByPdf)
            {

                switch (Math.Abs(rotation))
                {
                    case 0:
                        return GetExactTextSize(g, text, font, layoutArea, horizontalAlignment, verticalAlignment, isCalledByPdf);

                    case 90:

                        var _newTextSize = GetExactTextSize(g, text, font, new SizeF((int)layoutArea.Height, (int)layoutArea.Width),
                horizontalAlignment, verticalAlignment, isCalledByPdf);
                        return new Size(_newTextSize.Height, _newTextSize.Width);

                    default:
                        SizeF textSize = UtilDrawing.MeasureString(g, isCalledByPdf, text, font);
                        return GetTranslateSize(textSize, layoutArea, Math.Abs(rotation));

                }
            }


            private static Size GetExactTextSize(AbstractGraphics g, String text, System.Drawing.Font font, SizeF layoutArea,
                TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, bool isCalledByPdf)
            {
                StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
                sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                sf.Alignment = GetStringAlignment(horizontalAlignment);
                sf.LineAlignment = GetStringAlignment(verticalAlignment);
                SizeF textSize = UtilDrawing.MeasureString(g, true, text, font, layoutArea, sf);
                int width = UtilDrawing.ToCeilingInt(textSize.Width);
                int height = UtilDrawing.ToCeilingInt(textSize.Height);
                return new Size(width, height);
            }

            public static SizeF GetExactTextSize(AbstractGraphics g, String text, System.Drawing.Font font)
            {
                StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
                sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;

                SizeF textSize = g.MeasureString(text, font, int.MaxValue, sf);

                int width = UtilDrawing.ToCeilingInt(textSize.Width);
                int height = UtilDrawing.ToCeilingInt(textSize.Height);
                return new SizeF(width, height);
            }

            private static SizeF GetVeryExactTextSize(AbstractGraphics g, String text, System.Drawing.Font font, Size layout)
            {
                SizeF _layout = new SizeF(layout.Width, layout.Height);
                return GetVeryExactTextSize(g, text, font, _layout);

            }

            private static SizeF GetVeryExactTextSize(AbstractGraphics g, String text, System.Drawing.Font font, SizeF layout)
            {
                layout = new SizeF(layout.Width, layout.Height);
                int height = UtilDrawing.ToCeilingInt(g.GraphicsTools.Font_GetHeight(font));

                if (text == null || text.Length == 0)
                {
                    return new SizeF(0, height);
                }


                Regex reg = new Regex("\\n");
                Regex emptyReg = new Regex("^\\s{1,}$");

                if (!emptyReg.IsMatch(text) && emptyReg.IsMatch(text.Substring(text.Length - 1))) text += "|";
                if (!reg.IsMatch(text) && emptyReg.IsMatch(text))
                {
                    var _tempSize1 = g.MeasureString(text, font, new PointF(0, 0), new StringFormat(StringFormatFlags.MeasureTrailingSpaces));
                    if (_tempSize1.Height > height * 1.5f) return _tempSize1;
                    //如果是空白字符，取10个a，然后再求得a的宽度，相加.
                    string str = "aaaaaaaaaa";
                    string _str = str + text + str;
                    SizeF max = new SizeF(Int32.MaxValue, Int32.MaxValue);
                    SizeF size = GetVeryExactTextSize(g, str, font, max);
                    SizeF _size = GetVeryExactTextSize(g, _str, font, max);
                    float newWidth = _size.Width - 2f * size.Width > 0 ? _size.Width - 2f * size.Width : height / 5f;
                    return new SizeF(newWidth, _tempSize1.Height);
                }
                StringFormat sFormat = new StringFormat(StringFormat.GenericTypographic);
                sFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;


                SizeF measureSize = g.MeasureString(text, font, layout, sFormat);
                bool flag = false;
                if (measureSize.Height < height * 1.5f) // 2 lines is consider big string that should be width exact, one line with extra "".
                {
                    text += "|";
                    layout.Width += height;
                    measureSize = g.MeasureString(text, font, layout, sFormat);
                    flag = true;
                }

                int exactHeight = UtilDrawing.ToCeilingInt(measureSize.Height);
                if (exactHeight < 1 || measureSize.Width < 1)
                {
                    return measureSize;
                }
                int wAdd = (int)(measureSize.Width * 0.1);

                if (wAdd < 10) wAdd = 10;   //266543 198 最小10可以，0黑块
                Bitmap b = new Bitmap(wAdd, exactHeight);
                Graphics bg = Graphics.FromImage(b);
                float exactWidth = UtilDrawing.ToCeilingInt(measureSize.Width);
                if (!flag)
                {
                    bg.Clear(Color.White);
                    RectangleF f = new RectangleF(wAdd - exactWidth, 0, exactWidth, exactHeight);
                    bg.DrawString(text, font, Brushes.Black, f, sFormat);
                    for (int i = wAdd - 1; i >= 0; i--)
                    {
                        exactWidth--;
                        int j = 0;
                        for (; j < exactHeight; j++)
                        {
                            if (b.GetPixel(i, j).R != 255)
                                break;
                        }
                        if (j < exactHeight)
                        {
                            exactWidth++;
                            break;
                        }
                    }
                }
                else
                {
                    bg.Clear(Color.White);
                    bg.DrawString(text, font, Brushes.Black, wAdd - exactWidth, 0, sFormat);
                    for (int i = wAdd - 1; i >= 0; i--)
                    {
                        exactWidth--;
                        if (b.GetPixel(i, height / 2).R != 255)
                            break;
                    }
                }


                if (b != null)
                    b.Dispose();
                if (bg != null)
                    bg.Dispose();

                if (exactWidth < 0) exactWidth = measureSize.Width;
                return new SizeF(exactWidth, exactHeight);
            }

            public static StringAlignment GetStringAlignment(TextAlignmentTypeChart alignment)
            {
                if (alignment == TextAlignmentTypeChart.Center)
                {
                    return StringAlignment.Center;
                }
                else if (alignment == TextAlignmentTypeChart.Left || alignment == TextAlignmentTypeChart.Top)
                {
                    return StringAlignment.Near;
                }
                else if (alignment == TextAlignmentTypeChart.Bottom || alignment == TextAlignmentTypeChart.Right)
                {
                    return StringAlignment.Far;
                }

                return StringAlignment.Center;
            }
            public static float GetMaxWordSize(AbstractGraphics g, bool isCallbyPdf, String text, System.Drawing.Font font, bool isExact)
            {
                Regex reg = new Regex("\\s+");
                string[] texts = reg.Split(text);
                float tempWidth = 0f;
                for (int i = 0; i < texts.Length; i++)
                {
                    SizeF textSize = SizeF.Empty;//the default is size.Emtype
                    StringFormat sf;
                    if (isExact)
                    {
                        sf = new StringFormat(StringFormat.GenericTypographic);
                    }
                    else
                    {
                        sf = new StringFormat();
                    }
                    textSize = UtilDrawing.MeasureString(g, isCallbyPdf, texts[i], font, sf);

                    if (textSize.Width > tempWidth)
                    {
                        tempWidth = textSize.Width;
                    }
                }
                return tempWidth;
            }

            public static SizeF GetDifferenceTextSize(AbstractGraphics g, String text, System.Drawing.Font font)
            {
                Size maxSize = new Size(Int32.MaxValue, Int32.MaxValue);
                Size measureSize = GetTextSize(g, text, font);
                SizeF realSize = GetVeryExactTextSize(g, text, font, maxSize);
                return new SizeF(measureSize.Width - realSize.Width, measureSize.Height - realSize.Height);
            }

            #region RenderStackedText
            /// <summary>
            /// render Vertical Chart Text
            ///</summary>
            public static float RenderStackedText(AbstractGraphics g,
                String text, System.Drawing.Font font, Color fontColor, float x, float y, float width, float height, int vertType, TextDirectionType directoryType, Aspose.Cells.Font _cellsFont)
            {
                System.Drawing.Font newFont = null;
                System.Drawing.Font newLetterFont = null;
                bool isSetTwoFont = false;
                if (_cellsFont != null && (_cellsFont is Aspose.Cells.Drawing.Texts.TextOptions))
                {
                    Aspose.Cells.Drawing.Texts.TextOptions to = (Aspose.Cells.Drawing.Texts.TextOptions)_cellsFont;
                    if (to != null && to.IsComboFontName())
                    {
                        newFont = new System.Drawing.Font(to.FarEastName, (float)to.Size, font.Style);
                        newLetterFont = new System.Drawing.Font(to.LatinName, (float)to.Size, font.Style);
                        isSetTwoFont = true;
                    }
                }
                float newX = x;
                if (directoryType == TextDirectionType.RightToLeft)
                {
                    newX = x + width;
                }
                float newY = y;
                ArrayList lines = new ArrayList();
                ArrayList sizes = new ArrayList();
                ArrayList rotates = new ArrayList();

                using (Brush fontBrush = new SolidBrush(fontColor))
                {
                    float CurWidth = 0;
                    for (int i = 0; i < text.Length; ++i)
                    {
                        if (text[i] == '\n')
                        {
                            float textHigth = 0;
                            for (int k = 0; k < lines.Count; k++)
                            {
                                textHigth += ((SizeF)sizes[k]).Height;
                            }
                            newY = height > textHigth ? y + (height - textHigth) / 2 : y;
                            float newX2 = newX;
                            if (directoryType == TextDirectionType.RightToLeft)
                            {
                                newX2 = newX - CurWidth / 2;
                            }
                            else
                            {
                                newX2 = newX + CurWidth / 2;
                            }
                            for (int k = 0; k < lines.Count; k++)
                            {
                                SizeF size = (SizeF)sizes[k];
                                if (((bool)rotates[k]))
                                {
                                    GraphicsState gs = g.Save();
                                    g.TranslateTransform(newX2, newY + size.Height / 2);
                                    g.RotateTransform(90);
                                    if (isSetTwoFont)
                                    {
                                        String charString = (String)lines[k];
                                        if (RichTextChart.IsEastAsiaChar(charString[0]))
                                        {
                                            g.DrawString(charString, newFont, fontBrush, -size.Height / 2, -size.Width / 2);
                                        }
                                        else
                                        {
                                            g.DrawString(charString, newLetterFont, fontBrush, -size.Height / 2, -size.Width / 2);
                                        }
                                    }
                                    else
                                    {
                                        g.DrawString((String)lines[k], font, fontBrush, -size.Height / 2, -size.Width / 2);
                                    }
                                    g.Restore(gs);
                                    newY = newY + size.Height;
                                }
                                else
                                {
                                    if (isSetTwoFont)
                                    {
                                        String charString = (String)lines[k];
                                        if (RichTextChart.IsEastAsiaChar(charString[0]))
                                        {
                                            g.DrawString(charString, newFont, fontBrush, newX2 - size.Width / 2, newY);
                                        }
                                        else
                                        {
                                            g.DrawString(charString, newLetterFont, fontBrush, newX2 - size.Width / 2, newY);
                                        }
                                    }
                                    else
                                    {
                                        g.DrawString((String)lines[k], font, fontBrush, newX2 - size.Width / 2, newY);
                                    }
                                    newY = newY + size.Height;
                                }
                            }
                            SizeF sz = UtilDrawing.ToSizeF(GetTextSize(g, GetCharNotIsNewline(text), font));
                            if (directoryType == TextDirectionType.RightToLeft)
                            {
                                newX = newX - sz.Width;
                            }
                            else
                            {
                                newX +=sz.Width;
                            }
                            newY = y;

                            CurWidth = 0;
                            lines.Clear();
                            sizes.Clear();
                            rotates.Clear();
                        }
                        else
                        {
                            SizeF exactSize = GetExactTextSize(g, text[i].ToString(), font);
                            SizeF newSize = UtilDrawing.ToSizeF(GetTextSize(g, text[i].ToString(), font));
                            newSize.Height = exactSize.Height;
                            bool isRotate = false;
                            if (RenderingUtil.IsCharNeedRotateInVertical(text[i]) || (vertType == 2 && !RenderingUtil.IsEastAsiaChar(text[i])))
                            {
                                isRotate = true;
                                newSize = new SizeF(newSize.Height, exactSize.Width);
                            }
                            else
                            {
                                newSize.Height = exactSize.Height * 0.95f;
                            }

                            if (newSize.Width > CurWidth)
                            {
                                CurWidth = newSize.Width;
                            }
                            if (!(newY + newSize.Height > (y + height) || i == text.Length - 1))
                            {
                                newY += newSize.Height;
                                lines.Add(text[i].ToString());
                                sizes.Add(newSize);
                                rotates.Add(isRotate);
                            }
                            else
                            {
                                bool haveValue = false;
                                if (newY + newSize.Height <= (y + height))
                                {
                                    haveValue = true;

                                }
                                if (i == text.Length - 1 && haveValue)
                                {
                                    lines.Add(text[i].ToString());
                                    sizes.Add(newSize);
                                    rotates.Add(isRotate);
                                }
                                newY = y;
                                float newX2 = newX;
                                if (directoryType == TextDirectionType.RightToLeft)
                                {
                                    newX2 = newX - CurWidth / 2;
                                }
                                else
                                {
                                    newX2 = newX + CurWidth / 2;
                                }
                                float textHigth = 0;
                                for (int k = 0; k < sizes.Count; k++)
                                {
                                    SizeF size = (SizeF)sizes[k];
                                    textHigth += size.Height;
                                }
                                float val = 0;
                                if ((i == text.Length - 1) && textHigth < height)
                                {
                                    val = (height - textHigth) / 2;
                                }
                                for (int k = 0; k < lines.Count; k++)
                                {
                                    SizeF size = (SizeF)sizes[k];
                                    if (((bool)rotates[k]))
                                    {
                                        GraphicsState gs = g.Save();
                                        g.TranslateTransform(newX2, newY + size.Height / 2 + val);
                                        g.RotateTransform(90);
                                        if (isSetTwoFont)
                                        {
                                            String charString = (String)lines[k];
                                            if (RichTextChart.IsEastAsiaChar(charString[0]))
                                            {
                                                g.DrawString(charString, newFont, fontBrush, -size.Height / 2, -size.Width / 2);
                                            }
                                            else
                                            {
                                                g.DrawString(charString, newLetterFont, fontBrush, -size.Height / 2, -size.Width / 2);
                                            }
                                        }
                                        else
                                        {
                                            g.DrawString((String)lines[k], font, fontBrush, -size.Height / 2, -size.Width / 2);
                                        }
                                        g.Restore(gs);
                                        newY = newY + size.Height;
                                    }
                                    else
                                    {
                                        if (isSetTwoFont)
                                        {
                                            String charString = (String)lines[k];
                                            if (RichTextChart.IsEastAsiaChar(charString[0]))
                                            {
                                                g.DrawString(charString, newFont, fontBrush, newX2 - size.Width / 2, newY + val);
                                            }
                                            else
                                            {
                                                g.DrawString(charString, newLetterFont, fontBrush, newX2 - size.Width / 2, newY + val);
                                            }
                                        }
                                        else
                                        {
                                            g.DrawString((String)lines[k], font, fontBrush, newX2 - size.Width / 2, newY + val);
                                        }
                                        newY = newY + size.Height;
                                    }
                                }
                                if (i == text.Length - 1 && haveValue)
                                {
                                    break;
                                }
                                else
                                {
                                    i--;
                                    if (directoryType == TextDirectionType.RightToLeft)
                                    {
                                        newX = newX - CurWidth;
                                        if (newX < x) break;
                                    }
                                    else
                                    {
                                        newX += CurWidth;
                                        if (newX > (x + width)) break;
                                    }
                                    newY = y;
                                    CurWidth = 0;
                                    lines.Clear();
                                    sizes.Clear();
                                    rotates.Clear();
                                }
                            }
                        }
                    }
                    if (newFont != null)
                        newFont.Dispose();
                    if (newLetterFont != null)
                        newLetterFont.Dispose();
                    return newY;
                }
            }
            #endregion
        }
        #endregion
    }
#if CORE_CLR
#pragma warning restore 1691
#pragma warning restore 3021
#pragma warning restore 1591
#pragma warning restore 0612
#pragma warning restore 4014
#pragma warning restore 3005
#pragma warning restore 8981
#pragma warning restore 809
#pragma warning restore 1573
#pragma warning restore 465
#pragma warning restore 168
#endif

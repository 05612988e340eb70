/*
 * Lays out and draws text stacked vertically, with characters running top to bottom in columns
 * that advance to the right or, for RightToLeft, to the left. A paragraph is split into words and
 * whitespace runs, and each piece goes to a HandlingWord variant. That variant adds one
 * TextRecordInfo per character and starts a new column when the next character would pass y +
 * height. The shared float array ufp carries the running state between calls: index 0 is the
 * current top, 1 the column left, 2 the accumulated width and 3 the tallest column. HandlingWord3
 * also appends MaxWidth and EndLine marker records, which HandlingTextList later turns into column
 * positions and alignment offsets. DrawingWord paints the finished records, and GetStackedTextSize
 * estimates the box size using a fixed step per character.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using SkiaSharp;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;

namespace Aspose.Cells.Rendering
{
    internal partial struct UtilShape2007
    {
        #region 创建文字（普通文本按照默认属性或者加载带有相关样式的文字）

        /// <summary>
        /// 创建文字（默认属性）
        /// </summary>
        /// <param name="g">绘图图面</param>
        /// <param name="text">文本信息</param>
        /// <param name="startIndex">文本所在索引</param>
        /// <param name="length">文本长度</param>
        /// <param name="isCallByPdf">是否需要生成Pdf</param>
        /// <param name="height">高度</param>
        /// <param name="oneWord">文字的大小</param>
        /// <param name="directoryType">水平或者垂直</param>
        /// <param name="y">文字Y坐标</param>
        /// <param name="textList">存储文字信息的集合</param>
        /// <param name="textBody">相关Font属性集</param>
        /// <param name="paragraph">文本部分对象</param>
        /// <param name="ufp">采用层叠文本样式</param>
        /// <param name="isTextWrap">文字是否环绕</param>
        private static void HandlingStackedTextWithFontSettings(AbstractGraphics g, string text, int startIndex, int length, bool isCallByPdf, float height, SizeF oneWord, TextDirectionType directoryType, float y, ArrayList textList, FontSettingCollection textBody, TextParagraph paragraph, float[] ufp, bool isTextWrap)
        {
            // Trailing whitespace is trimmed, so the last whitespace run found below normally ends
            // before the end of the text and a final word follows it. The pattern matches runs of
            // one or more whitespace characters, including '\n'.
            string paragraphText = text.Substring(startIndex, length).TrimEnd();
            Regex reg = new Regex(@"(\s){1,}");
            MatchCollection matchs = reg.Matches(paragraphText);
            int wordIndex = 0;
            // Words and the separators between them are passed on alternately, each with its
            // offset in the full text so that FindFontSetting can find its font run. For example,
            // with startIndex 10 and "ab  cd", the pieces are "ab" at 10, "  " at 12 and "cd" at
            // 14.
            if (matchs.Count > 0)
            {
                string word = "";
                for (int i = 0; i < matchs.Count; i++)
                {
                    if (i == 0)//开始字符为空字符
                    {
                        // When the paragraph starts with whitespace there is no word before the
                        // first run, so only the run itself is handled for i == 0.
                        if (matchs[i].Index != 0)
                        {
                            word = paragraphText.Substring(0, matchs[i].Index);
                            HandlingWord3(g, word, startIndex, textBody, isCallByPdf, y, height, oneWord, directoryType, textList, paragraph, ufp, isTextWrap);
                        }
                    }
                    else
                    {
                        // The word between two runs starts right after the previous run ends,
                        // which is its Index plus its Length.
                        wordIndex = matchs[i - 1].Index + matchs[i - 1].Length;
                        word = paragraphText.Substring(wordIndex, matchs[i].Index - (matchs[i - 1].Index + matchs[i - 1].Length));
                        HandlingWord3(g, word, startIndex + wordIndex, textBody, isCallByPdf, y, height, oneWord, directoryType, textList, paragraph, ufp, isTextWrap);//最后一个字符串
                    }
                    HandlingWord3(g, matchs[i].Value, startIndex + matchs[i].Index, textBody, isCallByPdf, y, height, oneWord, directoryType, textList, paragraph, ufp, isTextWrap);
                }
                //处理结束的字符
                wordIndex = matchs[matchs.Count - 1].Index + matchs[matchs.Count - 1].Length;
                word = paragraphText.Substring(wordIndex, paragraphText.Length - (matchs[matchs.Count - 1].Index + matchs[matchs.Count - 1].Length));
                HandlingWord3(g, word, startIndex + wordIndex, textBody, isCallByPdf, y, height, oneWord, directoryType, textList, paragraph, ufp, isTextWrap);//最后一个字符串

            }
            else
            {
                // With no whitespace at all, the whole paragraph is a single piece.
                HandlingWord3(g, paragraphText, startIndex, textBody, isCallByPdf, y, height, oneWord, directoryType, textList, paragraph, ufp, isTextWrap);
            }
        }

        /// <summary>
        /// 普通文本的创建
        /// </summary>
        /// <param name="g">绘图图面</param>
        /// <param name="text">文本信息</param>
        /// <param name="font">字体</param>
        /// <param name="isCallByPdf">是否需要生成Pdf</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <param name="oneWord">文字的大小</param>
        /// <param name="directoryType">水平或者垂直</param>
        /// <param name="y">文字Y坐标</param>
        /// <param name="textList">存储文字信息的集合</param>
        /// <param name="paragraphAlignment">文字垂直对齐方式</param>
        /// <param name="ufp">采用层叠文本样式</param>
        private static void HandlingText(AbstractGraphics g, string text, Font font, bool isCallByPdf, float width, float height, SizeF oneWord, TextDirectionType directoryType, float y, ArrayList textList, TextAlignmentType paragraphAlignment, float[] ufp)
        {
            // Same word and separator split as HandlingStackedTextWithFontSettings, but with one
            // font and a fixed character step.
            text = text.TrimEnd();
            Regex reg = new Regex(@"(\s){1,}");
            MatchCollection matchs = reg.Matches(text);
            // textWidth is passed by ref as HandlingWord's wordHeight, so it actually accumulates
            // the height of the current column across every piece.
            float textWidth = 0;
            // textListCount0 marks the first record of the current column. Each HandlingWord call
            // resets it through its out parameter and moves it after every column break.
            int textListCount0 = textList.Count;
            if (matchs.Count > 0)
            {
                string word = "";
                for (int i = 0; i < matchs.Count; i++)
                {
                    if (i == 0)//开始字符为空字符
                    {
                        if (matchs[i].Index != 0)
                        {
                            word = text.Substring(0, matchs[i].Index);
                            HandlingWord(g, word, ref textWidth, out textListCount0, font, isCallByPdf, y, height, oneWord, directoryType, textList, paragraphAlignment, ufp);
                        }
                    }
                    else
                    {
                        word = text.Substring(matchs[i - 1].Index + matchs[i - 1].Length, matchs[i].Index - (matchs[i - 1].Index + matchs[i - 1].Length));
                        HandlingWord(g, word, ref textWidth, out textListCount0, font, isCallByPdf, y, height, oneWord, directoryType, textList, paragraphAlignment, ufp);//最后一个字符串   
                    }
                    HandlingWord(g, matchs[i].Value, ref textWidth, out textListCount0, font, isCallByPdf, y, height, oneWord, directoryType, textList, paragraphAlignment, ufp);
                }
                //处理结束的字符
                word = text.Substring(matchs[matchs.Count - 1].Index + matchs[matchs.Count - 1].Length, text.Length - (matchs[matchs.Count - 1].Index + matchs[matchs.Count - 1].Length));
                HandlingWord(g, word, ref textWidth, out textListCount0, font, isCallByPdf, y, height, oneWord, directoryType, textList, paragraphAlignment, ufp);//最后一个字符串
            }
            else
            {
                HandlingWord(g, text, ref textWidth, out textListCount0, font, isCallByPdf, y, height, oneWord, directoryType, textList, paragraphAlignment, ufp);
            }
            // Aligns only the last, unfinished column. Earlier columns were already aligned inside
            // HandlingWord when they broke.
            SetYPositonByAlignType(paragraphAlignment, textList, textListCount0, y, height, textWidth, ufp);
        }

        /// <summary>
        /// 找到第一个换行字符后，把TextRecordInfo存入集合，结束当前的处理
        /// </summary>
        /// <param name="match">文本信息Match</param>
        /// <param name="oneWord">文字的大小</param>
        /// <param name="directoryType">水平或者垂直</param>
        /// <param name="textList">存储文字信息的集合</param>
        /// <param name="y">y</param>
        /// <param name="ufp"></param>
        private static void HandlingLineBreaks(Match match, SizeF oneWord, TextDirectionType directoryType, float y, ArrayList textList, float[] ufp)
        {
            // Every character of the match opens a new column, so a run of two characters advances
            // the column position twice and adds oneWord.Width to ufp[2] twice.
            for (int i = 0; i < match.Length; i++)
            {
                string str = match.Value.Substring(i, 1);
                if (directoryType == TextDirectionType.RightToLeft)
                {
                    ufp[1] -= oneWord.Width;
                }
                else
                    ufp[1] += oneWord.Width;
                // Each record is placed at the top of its new column, because ufp[0] is reset to
                // y.
                ufp[0] = y;
                TextRecordInfo tr = new TextRecordInfo();
                tr.text = str;
                tr.left = ufp[1];
                tr.top = ufp[0];
                textList.Add(tr);
                ufp[2] += oneWord.Width;
            }
        }

        /// <summary>
        /// 找到第一个换行字符后，把TextRecordInfo存入集合，结束当前的处理
        /// </summary>
        /// <param name="g">绘图图面</param>
        /// <param name="match">文本信息Match</param>
        /// <param name="fontSettings">相关Font属性集</param>
        /// <param name="directoryType">水平或者垂直</param>
        /// <param name="textList">存储文字信息的集合</param>
        /// <param name="y">y</param>
        /// <param name="ufp"></param>
        private static void HandlingLineBreaks(AbstractGraphics g, Match match, FontSettingCollection fontSettings, TextDirectionType directoryType, float y, ArrayList textList, float[] ufp)
        {
            // This overload does not move the column. It only records the characters with the
            // column width, and HandlingTextList later treats the "\n" records as column changes.
            float lineMaxWidth = 0.0f;

            // A trailing MaxWidth marker left by HandlingWord3 carries the current column's width.
            // It is removed here because the line break now ends that column.
            if (0 < textList.Count)
            {
                TextRecordInfo lastItem = (TextRecordInfo)textList[textList.Count - 1];
                lineMaxWidth = lastItem.lineMaxWidth;
                if (UtilShape2007.MaxWidth == lastItem.text)
                {
                    textList.Remove(lastItem);
                }
            }
            else
            {
                // With an empty list there is no width to inherit, so the width comes from the
                // reference character measured in the font run that covers the match's start.
                int fontIndex = 0;
                FontSetting fs1 = FindFontSetting(fontSettings, match.Index, ref fontIndex);
                Font drawFont = UtilDrawing.ToFont(match.Value.Substring(0, 1), fs1.Font, null, null);
                SizeF oneWordf = g.MeasureString("我", drawFont, new PointF(), new StringFormat(StringFormat.GenericTypographic));
                lineMaxWidth = ToCeilingInt(oneWordf.Width);
            }
            for (int i = 0; i < match.Length; i++)
            {
                // Every character gets the same left and top. Only '\n' entries are later
                // recognised as column breaks by HandlingTextList.
                ufp[0] = y;
                TextRecordInfo tr = new TextRecordInfo();
                tr.text = match.Value.Substring(i, 1);
                tr.left = ufp[1];
                tr.top = ufp[0];
                tr.lineMaxWidth = lineMaxWidth;
                textList.Add(tr);
            }
        }

        /// <summary>
        /// 当能够用Graphics g直接画的时候，处理这些字符信息，如果此行最后一个字符串过长，则寻找更多的空字符,
        /// 如果处理到最后，此行还是无法容纳最后一个字符串，则不把此段字符串放到List中，之后的处理会自动填补此信息
        /// </summary>
        /// <param name="g">绘图图面</param>
        /// <param name="word">文本信息</param>
        /// <param name="wordHeight">单词高度</param>
        /// <param name="font">字体</param>
        /// <param name="isCallByPdf">是否需要生成Pdf</param>
        /// <param name="y">y</param>
        /// <param name="height">高度</param>
        /// <param name="oneWord">文字的大小</param>
        /// <param name="directoryType">水平或者垂直</param>
        /// <param name="textList">存储文字信息的集合</param>
        /// <param name="paragraphAlignment"></param>
        /// <param name="ufp">采用层叠文本样式</param>
        /// <returns></returns>
        private static float HandlingWord(AbstractGraphics g, string word, ref float wordHeight, out int textListCount0, Font font, bool isCallByPdf, float y, float height, SizeF oneWord, TextDirectionType directoryType, ArrayList textList, TextAlignmentType paragraphAlignment, float[] ufp)
        {
            // Set before the empty check so that the caller's column start is never left stale,
            // even when the word is skipped.
            textListCount0 = textList.Count;
            if (string.IsNullOrEmpty(word))
            {
                return 0;
            }
            // hasSpaceIn is true when the previous record is a space, meaning this word follows a
            // separator. Only then may an English word that overflows be moved to the next column
            // as a whole.
            bool hasSpaceIn = false;
            if (0 < textList.Count)
            {
                TextRecordInfo lastTR = (TextRecordInfo)textList[textList.Count - 1];
                if (' ' == lastTR.text[0])
                {
                    hasSpaceIn = true;
                }
            }
            int countEnglish = 0;
            int countSpace = 0;
            float width = 0;
            for (int i = 0; i < word.Length; i++)
            {
                string str = word.Substring(i, 1);

                SizeF wordLayout = g.MeasureString(str, font);

                // The return value sums each character's measured height, whereas placement below
                // advances by the fixed oneWord.Height.
                width += wordLayout.Height;

                float drawStringHeight = oneWord.Height;

                // For a full stop, the measured width is used as its vertical extent instead of
                // the default step.
                if (RenderingUtil.IsFullStop(str[0]))
                {
                    wordLayout.Height = UtilDrawing.MeasureString(g, isCallByPdf, str, font).Width;
                    drawStringHeight = wordLayout.Height;
                }
                if (RenderingUtil.IsEnglishAlphabet(str[0]))
                {
                    countEnglish++;
                }
                else
                    countEnglish = 0;
                if (' ' == str[0])
                {
                    countSpace++;
                }
                else
                    countSpace = 0;
                // A character starts a new column only if it would pass the bottom edge y + height
                // and the column already holds something. The ufp[0] == y test lets a character
                // taller than the box sit alone in a column instead of looping forever.
                if (ufp[0] + drawStringHeight > y + height && !(ufp[0] == y))
                {
                    // Moves to the next column, leftwards for RightToLeft and rightwards
                    // otherwise, and back to the top.
                    if (directoryType == TextDirectionType.RightToLeft)
                    {
                        ufp[1] -= oneWord.Width;
                    }
                    else
                        ufp[1] += oneWord.Width;
                    ufp[0] = y;
                    // A separator that overflows is not carried into the new column and the rest
                    // of it is skipped. wordHeight is reduced by the earlier consecutive spaces;
                    // for example, a third space breaking gives countSpace 3, so 2 *
                    // oneWord.Height is removed.
                    if (' ' == str[0])
                    {
                        wordHeight -= oneWord.Height * (countSpace - 1);
                        ufp[2] += oneWord.Width;
                        break;
                    }
                    else if (0 < countEnglish && hasSpaceIn)
                    {
                        i -= countEnglish;
                        countEnglish--;
                        textList.RemoveRange(textList.Count - countEnglish, countEnglish);
                        wordHeight -= countEnglish * oneWord.Height;
                        hasSpaceIn = false;
                    }
                    else
                    {
                        //垂直文本 长度超过限制后，无法垂直居中
                        float vWidth = (word.Length - i) * oneWord.Height;
                        if (paragraphAlignment == TextAlignmentType.Center && vWidth < wordHeight)
                        {
                            ufp[0] += (wordHeight - vWidth) / 2;
                        }
                        else if (paragraphAlignment == TextAlignmentType.Right && vWidth < wordHeight)
                        {
                            ufp[0] += (wordHeight - vWidth);
                        }
                        // The overflowing character is retried at the top of the new column.
                        i--;
                    }
                    countEnglish = 0;
                    // ufp[2] grows by one column width per break, and ufp[3] keeps the tallest
                    // column seen.
                    ufp[2] += oneWord.Width;  //x
                    if (wordHeight > ufp[3]) //h
                    {
                        ufp[3] = wordHeight;
                    }
                    // Aligns the column that just ended, from its first record to the end of the
                    // list. The next column then starts counting from the current end with zero
                    // height.
                    SetYPositonByAlignType(paragraphAlignment, textList, textListCount0, y, height, wordHeight, ufp);
                    textListCount0 = textList.Count;
                    wordHeight = 0;//h
                }
                else
                {
                    // The character fits, so it is recorded at the current position. ti.font lets
                    // DrawingWord use the font it was measured with.
                    TextRecordInfo ti = new TextRecordInfo();
                    ti.text = str;

                    ti.left = ufp[1];//x
                    ti.top = ufp[0];//y
                    ti.width = wordLayout.Width;
                    ti.height = wordLayout.Height;
                    ti.font = font;
                    textList.Add(ti);

                    // Advances by the fixed oneWord.Height, not by the character's measured size.
                    ufp[0] += oneWord.Height;//y
                    wordHeight += oneWord.Height;//h
                }
            }
            // Records the height of a column that is still open when the word ends.
            if (wordHeight > ufp[3])
            {
                ufp[3] = wordHeight;
            }
            return width;
        }

        /// <summary>
        /// 非纯英文字符
        /// 当能够用Graphics g直接画的时候，处理这些字符信息，如果此行最后一个字符串过长，则寻找更多的空字符,
        /// 如果处理到最后，此行还是无法容纳最后一个字符串，则不把此段字符串放到List中，之后的处理会自动填补此信息
        /// </summary>
        /// <param name="g">绘图图面</param>
        /// <param name="word">文本信息</param>
        /// <param name="wordHeight">单词高度</param>
        /// <param name="fontSettings">相关Font属性集</param>
        /// <param name="isCallByPdf">是否需要生成Pdf</param>
        /// <param name="y">y</param>
        /// <param name="height">高度</param>
        /// <param name="oneWord">文字的大小</param>
        /// <param name="directoryType">水平或者垂直</param>
        /// <param name="textList">存储文字信息的集合</param>
        /// <param name="paragraph"></param>
        /// <param name="ufp">采用层叠文本样式</param>
        /// <param name="isTextWrap">文字是否环绕</param>
        /// <returns></returns>
        private static float HandlingWord2(AbstractGraphics g, string word, int wordIndex, ref float wordHeight, out int textListCount0, FontSettingCollection fontSettings, bool isCallByPdf, float y, float height, SizeF oneWord, TextDirectionType directoryType, ArrayList textList, TextParagraph paragraph, float[] ufp, bool isTextWrap)
        {
            // Unlike HandlingWord, each character may have its own font, taken from the font runs
            // by its index in the full text.
            textListCount0 = textList.Count;
            if (string.IsNullOrEmpty(word))
            {
                return 0;
            }
            bool hasSpaceIn = false;
            if (0 < textList.Count)
            {
                TextRecordInfo lastTR = (TextRecordInfo)textList[textList.Count - 1];
                if (' ' == lastTR.text[0])
                {
                    hasSpaceIn = true;
                }
            }
            int countEnglish = 0;
            int countSpace = 0;
            float startWordHeight = wordHeight;
            float width = 0;
            // fontIndex is shared by every FindFontSetting call in this loop. Runs are scanned
            // forward only, so characters must be looked up in increasing index order.
            int fontIndex = 0;
            // The first pass resolves and caches a font for each character. It also finds the
            // widest measured non-whitespace character, which becomes the column step drawOneWord.
            Font[] drawFonts = new Font[word.Length];
            SizeF drawOneWord = SizeF.Empty;
            for (int i = 0; i < word.Length; i++)
            {
                string str = word.Substring(i, 1);
                FontSetting fs1 = FindFontSetting(fontSettings, wordIndex + i, ref fontIndex);
                Font drawFont = UtilDrawing.ToFont(str, fs1.Font, null, null);
                drawFonts[i] = drawFont;

                if (!char.IsWhiteSpace(str[0]) &&
                    '\n' != str[0])
                {
                    SizeF wordLayout = g.MeasureString(str, drawFont);

                    if (wordLayout.Width > drawOneWord.Width)
                    {
                        drawOneWord = wordLayout;
                    }
                }
            }

            // If the word has only whitespace, nothing was measured, so the default oneWord size
            // is used as the column step.
            if (drawOneWord == SizeF.Empty)
            {
                drawOneWord = oneWord;
            }

            bool newLine = false;
            for (int i = 0; i < word.Length; i++)
            {
                string str = word.Substring(i, 1);
                Font drawFont = drawFonts[i];
                SizeF wordLayout = g.MeasureString(str, drawFont);

                // Characters that are drawn rotated add their measured width. The character with
                // code 12290, '\n' and upright characters add their height instead.
                if ('\n' != str[0] &&
                    12290 != str[0] && RenderingUtil.IsCharNeedRotateInVertical(str[0]))
                {
                    width += wordLayout.Width;
                }
                else
                    width += wordLayout.Height;

                float drawStringHeight = wordLayout.Height;
                if (RenderingUtil.IsFullStop(str[0]))
                {
                    wordLayout.Height = UtilDrawing.MeasureString(g, isCallByPdf, str, drawFont).Width;
                    drawStringHeight = wordLayout.Height;
                }
                if (RenderingUtil.IsEnglishAlphabet(str[0]))
                {
                    countEnglish++;
                }
                else
                    countEnglish = 0;
                if (' ' == str[0])
                {
                    countSpace++;
                }
                else
                    countSpace = 0;
                // Columns break only when isTextWrap is set. Without it, characters keep stacking
                // past the bottom edge.
                if ((ufp[0] + drawStringHeight > y + height && !(ufp[0] == y)) && isTextWrap)//是否文字换行
                {
                    if (directoryType == TextDirectionType.RightToLeft)
                    {
                        // The column moves by the widest character of this word, while ufp[2]
                        // below grows by oneWord.Width.
                        ufp[1] -= drawOneWord.Width;
                    }
                    else
                        ufp[1] += drawOneWord.Width;
                    ufp[0] = y;
                    if (' ' == str[0])
                    {
                        // Same separator handling as HandlingWord: earlier consecutive spaces are
                        // taken off wordHeight and the rest of the run is dropped.
                        wordHeight -= oneWord.Height * (countSpace - 1);
                        ufp[2] += oneWord.Width;
                        break;
                    }
                    else if (0 < countEnglish && hasSpaceIn)
                    {
                        i -= countEnglish;
                        countEnglish--;
                        textList.RemoveRange(textList.Count - countEnglish, countEnglish);
                        wordHeight -= countEnglish * oneWord.Height;
                        hasSpaceIn = false;
                    }
                    else
                    {
                        //垂直文本 长度超过限制后，无法垂直居中
                        float vWidth = 0;

                        vWidth = (word.Length - i) * oneWord.Height;
                        if (paragraph.AlignmentType == TextAlignmentType.Center && vWidth < wordHeight)
                        {
                            ufp[0] += (wordHeight - vWidth) / 2;
                        }
                        else if (paragraph.AlignmentType == TextAlignmentType.Right && vWidth < wordHeight)
                        {
                            ufp[0] += (wordHeight - vWidth);
                        }
                        i--;
                    }
                    countEnglish = 0;
                    newLine = true;
                    ufp[2] += oneWord.Width;  //x
                    if (wordHeight > ufp[3]) //h
                    {
                        ufp[3] = wordHeight;
                    }
                    // startWordHeight keeps the height of the finished column, because wordHeight
                    // is reset to zero before that column is aligned.
                    if (wordHeight > 0)
                        startWordHeight = wordHeight;
                    wordHeight = 0;//h
                }
                else
                {
                    // Alignment of the previous column is deferred until the first character is
                    // actually placed in the new one. If the word ends right after a break, that
                    // column is not aligned here.
                    if (newLine)//如果是换行状态，则根据对齐方式排版上次文本
                    {
                        newLine = false;
                        SetYPositonByAlignType(paragraph.AlignmentType, textList, textListCount0, y, height, startWordHeight, ufp);
                        textListCount0 = textList.Count;
                    }
                    TextRecordInfo ti = new TextRecordInfo();
                    ti.text = str;
                    ti.left = ufp[1];//x
                    ti.top = ufp[0];//y
                    ti.width = wordLayout.Width;
                    ti.height = wordLayout.Height;
                    ti.font = drawFonts[i];
                    textList.Add(ti);

                    // Advances by the character's own measured height, so mixed font sizes stack
                    // without overlapping.
                    ufp[0] += wordLayout.Height;
                    wordHeight += wordLayout.Height;
                }
            }
            if (wordHeight > ufp[3])
            {
                ufp[3] = wordHeight;
            }
            // Returns the height accumulated in the column that is still open.
            return wordHeight;
        }

        /// <summary>
        /// 当不能用Graphics g直接画的时候，处理这些字符信息，如果此行最后一个字符串过长，则寻找更多的空字符,
        /// 如果处理到最后，此行还是无法容纳最后一个字符串，则不把此段字符串放到List中，之后的处理会自动填补此信息
        /// </summary>
        /// <param name="g">绘图图面</param>
        /// <param name="word">文本信息</param>
        /// <param name="wordIndex">文本所在索引</param>
        /// <param name="fontSettings">相关Font属性集</param>
        /// <param name="isCallByPdf">是否需要生成Pdf</param>
        /// <param name="y">y</param>
        /// <param name="height">高度</param>
        /// <param name="oneWord">文字的大小</param>
        /// <param name="directoryType">水平或者垂直</param>
        /// <param name="textList">存储文字信息的集合</param>
        /// <param name="paragraph">文本部分对象</param>
        /// <param name="ufp">采用层叠文本样式</param>
        /// <param name="isTextWrap">文字是否环绕</param>
        private static void HandlingWord3(AbstractGraphics g, string word, int wordIndex, FontSettingCollection fontSettings, bool isCallByPdf, float y, float height, SizeF oneWord, TextDirectionType directoryType, ArrayList textList, TextParagraph paragraph, float[] ufp, bool isTextWrap)
        {
            if (string.IsNullOrEmpty(word))
            {
                return;
            }
            // Unlike the other variants, this one does not align columns itself. It leaves EndLine
            // and MaxWidth marker records for HandlingTextList to process.
            int arrayIndex = textList.Count;

            float linemaxWidth = 0;//此行字符最大宽度
            bool hasSpaceIn = false;//是否有空格
            // If the last record is a MaxWidth marker, the previous piece ended without a break,
            // so its column width is inherited and the marker removed. If it is an EndLine marker,
            // the space check looks at the record before it.
            if (0 < textList.Count)
            {
                int index = 1;
                TextRecordInfo lastTR = (TextRecordInfo)textList[textList.Count - 1];
                if (UtilShape2007.MaxWidth == lastTR.text)
                {
                    linemaxWidth = lastTR.lineMaxWidth;
                    textList.Remove(lastTR);
                    arrayIndex--;
                }
                else if (UtilShape2007.EndLine == lastTR.text)
                {
                    index = 2;
                }
                lastTR = (TextRecordInfo)textList[textList.Count - index];
                if (' ' == lastTR.text[0])
                {
                    hasSpaceIn = true;
                }
            }

            int countEnglish = 0;  //连续英文字符个数
            int countSpace = 0;    //连续空格个数
            // Starts at zero on each call, so it only counts characters this call placed in the
            // current column.
            float height0 = 0;   //height0为当前行已排文字的高度统计

            int fontIndex = 0;
            bool endLine = false;

            // GenericTypographic measures text without the default padding that GDI+ adds around
            // strings.
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            for (int i = 0; i < word.Length; i++)
            {
                string str = word.Substring(i, 1);

                FontSetting fs1 = FindFontSetting(fontSettings, wordIndex + i, ref fontIndex);
                Font drawFont = UtilDrawing.ToFont(str, fs1.Font, null, null);
                // The reference character measured in this character's font, with its width forced
                // equal to its height, gives a square cell. The column's width is the largest such
                // cell.
                SizeF wordLayout = g.MeasureString(str, drawFont, new PointF(), format);
                SizeF oneWordf = g.MeasureString("我", drawFont);
                oneWordf.Width = oneWordf.Height;

                float drawStringHeight = oneWordf.Height;//纵向排列时候，需要使用宽度

                // Characters that are drawn rotated take up their measured width vertically, so
                // that becomes their step.
                if ('\n' != str[0] &&
                    RenderingUtil.IsCharNeedRotateInVertical(str[0]))
                {
                    drawStringHeight = wordLayout.Width;
                }

                oneWordf.Width = ToCeilingInt(oneWordf.Width);
                drawStringHeight = ToCeilingInt(drawStringHeight);

                if (RenderingUtil.IsEnglishAlphabet(str[0]))
                {
                    countEnglish++;
                }
                else
                    countEnglish = 0;
                // Full-width spaces count as separators too, both for counting and at a break.
                if (' ' == str[0] || '　' == str[0])
                {
                    countSpace++;
                }
                else
                    countSpace = 0;
                if ((ufp[0] + drawStringHeight > y + height && !(ufp[0] == y)) && isTextWrap)
                {
                    ufp[0] = y;
                    // A separator that overflows ends the column. The current space has not been
                    // added yet, so countSpace is lowered by one and that many earlier spaces are
                    // removed. For example, a third space breaking removes 2 records and their
                    // displayHeight. Then an EndLine marker is added and the rest of the separator
                    // is dropped.
                    if (' ' == str[0] || '　' == str[0])
                    {
                        countSpace--;
                        int removeStart = textList.Count - countSpace;

                        for (int k = removeStart; k < textList.Count; k++)
                        {
                            TextRecordInfo info = (TextRecordInfo)textList[k];
                            height0 -= info.displayHeight;
                        }

                        textList.RemoveRange(removeStart, countSpace);
                        TextRecordInfo tr = new TextRecordInfo();
                        tr.text = UtilShape2007.EndLine;
                        tr.lineMaxWidth = linemaxWidth;
                        textList.Add(tr);
                        // Setting endLine stops a MaxWidth marker from being added after an
                        // EndLine that already closed the column.
                        endLine = true;
                        break;
                    }
                    else if (0 < countEnglish && hasSpaceIn)
                    {
                        // Moves the English word to the new column whole. Its placed letters are
                        // removed and their displayHeight subtracted; for example, "abc"
                        // overflowing at 'c' removes 'a' and 'b' and restarts at 'a'.
                        i -= countEnglish;
                        countEnglish--;

                        int removeStart = textList.Count - countEnglish;
                        for (int k = removeStart; k < textList.Count; k++)
                        {
                            TextRecordInfo info = (TextRecordInfo)textList[k];
                            height0 -= info.displayHeight;
                        }

                        textList.RemoveRange(textList.Count - countEnglish, countEnglish);
                        hasSpaceIn = false;
                    }
                    else
                    {
                        //垂直文本 长度超过限制后，无法垂直居中
                        float vWidth = 0;

                        // Same offset as in HandlingWord, but compared against height0, which
                        // counts only this word's characters in the finished column.
                        vWidth = (word.Length - i) * oneWordf.Height;
                        if (paragraph.AlignmentType == TextAlignmentType.Center && vWidth < height0)
                        {
                            ufp[0] += (height0 - vWidth) / 2;
                        }
                        else if (paragraph.AlignmentType == TextAlignmentType.Right && vWidth < height0)
                        {
                            ufp[0] += (height0 - vWidth);
                        }
                        i--;
                    }
                    countEnglish = 0;
                    // Each break closes the column with an EndLine marker carrying its widest
                    // cell. The new column's width starts from the current character's cell.
                    TextRecordInfo tr2 = new TextRecordInfo();
                    tr2.text = UtilShape2007.EndLine;
                    tr2.lineMaxWidth = linemaxWidth;
                    textList.Add(tr2);
                    linemaxWidth = oneWordf.Width;
                    height0 = 0;
                }
                else
                {
                    // A '\n' never widens the column.
                    if ('\n' != str[0])
                    {
                        //宽度需要累积，在End Line时候需要设置
                        if (oneWordf.Width > linemaxWidth)
                        {
                            linemaxWidth = oneWordf.Width;
                        }
                    }
                    TextRecordInfo ti = new TextRecordInfo();
                    ti.text = str;
                    ti.left = ufp[1];//x
                    ti.top = ufp[0];//y
                    ti.font = drawFont;
                    // fontColor is used by DrawingWord when it is given no brush.
                    ti.fontColor = fs1.Font.Color;
                    ti.width = wordLayout.Width;
                    ti.height = wordLayout.Height;
                    // displayHeight is the vertical step HandlingTextList adds up to get each
                    // column's height.
                    ti.displayHeight = drawStringHeight;
                    textList.Add(ti);
                    ufp[0] += drawStringHeight;
                    height0 += drawStringHeight;
                }
            }
            // A column still open when the word ends gets a MaxWidth marker with its width so far.
            // The next HandlingWord3 call removes it and keeps widening the column, or
            // HandlingTextList uses it as the last column's width.
            if (!endLine)
            {
                TextRecordInfo tr = new TextRecordInfo();
                tr.text = UtilShape2007.MaxWidth;
                tr.lineMaxWidth = linemaxWidth;
                textList.Add(tr);
            }
        }

        /// <summary>
        /// 文本坐标安装文本模式的的方向排列图形对象
        /// </summary>
        /// <param name="align">文字垂直对齐方式</param>
        /// <param name="height">高度</param>
        /// <param name="y">y</param>
        /// <param name="wordHeight">单词高度</param>
        /// <param name="top">文本信息的Top坐标</param>
        /// <returns></returns>
        private static float GetYOffsetByTextAlignmentType(TextAlignmentType align, float height, float y, float wordHeight, float top)
        {
            float yOffset = 0.0f;
            // vHeight is the free space below the column, that is (y + height) - (top +
            // wordHeight). For example, with y 0, height 100, top 0 and wordHeight 60 it is 40,
            // giving an offset of 20 for Center and 40 for Right.
            float vHeight = height - wordHeight + y - top;
            // A column with no free space, or one that overflows, gets no offset. Any other
            // alignment also returns 0.
            if (vHeight > 0)
            {
                if (align == TextAlignmentType.Center)
                {
                    yOffset = vHeight / 2.0f;
                }
                else if (align == TextAlignmentType.Right)
                {
                    yOffset = vHeight;
                }
            }
            return yOffset;
        }

        /// <summary>
        /// 调整集合中标签的坐标以便能够正确绘制
        /// </summary>
        /// <param name="textList">存储文本信息标签的集合</param>
        /// <param name="directoryType">水平或者垂直</param>
        /// <param name="align">文本对齐方式</param>
        /// <param name="height">高度</param>
        /// <param name="y">y</param>
        /// <param name="ufp">采用层叠文本样式</param>
        private static void HandlingTextList(ArrayList textList, TextDirectionType directoryType, TextAlignmentType align, float height, float y, float[] ufp)
        {
            // Rebuilds the list column by column. Character records are collected until a
            // MaxWidth, EndLine or "\n" record closes the column; then they all get the column's
            // width, left position and alignment offset. MaxWidth and EndLine markers are dropped,
            // and "\n" records are kept.
            float lineMaxWidth = 0.0f;
            float yOffset = 0.0f;
            float wordHeight = 0.0f;

            ArrayList newRow = new ArrayList();
            ArrayList newTextList = new ArrayList();

            if (directoryType == TextDirectionType.RightToLeft)//right to left
            {
                for (int i = 0; i < textList.Count; i++)
                {
                    TextRecordInfo tr = (TextRecordInfo)textList[i];
                    if (UtilShape2007.MaxWidth == tr.text
                        || UtilShape2007.EndLine == tr.text
                        || "\n" == tr.text) //change line
                    {
                        if (wordHeight > ufp[3])
                        {
                            ufp[3] = wordHeight;
                        }

                        lineMaxWidth = tr.lineMaxWidth;

                        // Right to left: the column is placed one width to the left of the current
                        // x before its records are moved there, so columns run leftward from the
                        // starting x.
                        ufp[1] -= lineMaxWidth;

                        for (int j = 0; j < newRow.Count; j++)
                        {
                            TextRecordInfo newTr = (TextRecordInfo)newRow[j];
                            if (0 == j)
                            {
                                // The offset is computed from the column's first record and
                                // applied to every record in it, so the whole column moves down
                                // together.
                                yOffset = GetYOffsetByTextAlignmentType(align, height, y, wordHeight, newTr.top);
                            }

                            newTr.top += yOffset;
                            newTr.lineMaxWidth = lineMaxWidth;
                            newTr.left = ufp[1];
                            newTextList.Add(newTr);
                        }
                        newRow = new ArrayList();

                        // The tallest extent includes the offset the column was moved by.
                        ufp[3] += yOffset;
                        yOffset = 0;
                        wordHeight = 0;

                        // A MaxWidth marker adds width only when it ends the list. EndLine and
                        // "\n" always close a column and add its width.
                        if (UtilShape2007.MaxWidth == tr.text && textList.Count - 1 == i)
                        {
                            ufp[2] += lineMaxWidth;
                        }
                        else if (UtilShape2007.EndLine == tr.text)
                        {
                            ufp[2] += lineMaxWidth;
                        }
                        else if ("\n" == tr.text)
                        {
                            ufp[2] += lineMaxWidth;
                            tr.lineMaxWidth = lineMaxWidth;
                            tr.left = ufp[1];
                            newTextList.Add(tr);
                        }
                    }
                    else
                    {
                        wordHeight += tr.displayHeight;
                        newRow.Add(tr);
                    }
                }
            }
            else //left to right
            {
                for (int i = 0; i < textList.Count; i++)
                {
                    TextRecordInfo tr = (TextRecordInfo)textList[i];
                    if (UtilShape2007.MaxWidth == tr.text
                        || UtilShape2007.EndLine == tr.text
                        || "\n" == tr.text) //change line
                    {
                        if (wordHeight > ufp[3])
                        {
                            ufp[3] = wordHeight;
                        }

                        lineMaxWidth = tr.lineMaxWidth;//取出lineMaxWidth

                        // Left to right: records already got their left from ufp[1] when they were
                        // collected, and ufp[1] moves past the column only after an EndLine or
                        // "\n".
                        for (int j = 0; j < newRow.Count; j++)
                        {
                            TextRecordInfo newTr = (TextRecordInfo)newRow[j];
                            if (0 == j)
                            {
                                yOffset = GetYOffsetByTextAlignmentType(align, height, y, wordHeight, newTr.top);
                            }
                            newTr.top += yOffset;
                            newTr.lineMaxWidth = lineMaxWidth;
                            newTextList.Add(newTr);
                        }
                        newRow = new ArrayList();

                        ufp[3] += yOffset;
                        yOffset = 0;
                        wordHeight = 0;

                        if (UtilShape2007.MaxWidth == tr.text && textList.Count - 1 == i)
                        {
                            ufp[2] += lineMaxWidth;
                        }
                        else if (UtilShape2007.EndLine == tr.text)
                        {
                            ufp[1] += lineMaxWidth;
                            ufp[2] += lineMaxWidth;
                        }
                        else if ("\n" == tr.text)
                        {
                            ufp[1] += lineMaxWidth;
                            ufp[2] += lineMaxWidth;
                            tr.lineMaxWidth = lineMaxWidth;
                            tr.left = ufp[1];
                            newTextList.Add(tr);
                        }
                    }
                    else
                    {
                        // Only character records add to the column height, each by its
                        // displayHeight.
                        wordHeight += tr.displayHeight;
                        tr.left = ufp[1];
                        newRow.Add(tr);
                    }
                }
            }
            // The contents are replaced in place, so callers that hold this ArrayList see the
            // rebuilt order.
            textList.Clear();
            for (int i = 0; i < newTextList.Count; i++)
            {
                textList.Add(newTextList[i]);
            }
        }

        /// <summary>
        /// 依据文本对齐方式重新设置list的Y坐标位置
        /// </summary>
        /// <param name="align">文本对齐方式</param>
        /// <param name="textList">存储文本信息标签的集合</param>
        /// <param name="arrayIndex">段落的起始索引</param>
        /// <param name="y">y</param>
        /// <param name="height">高度</param>
        /// <param name="wordHeight">单词高度</param>
        /// <param name="ufp">采用层叠文本样式</param>
        private static void SetYPositonByAlignType(TextAlignmentType align, ArrayList textList, int arrayIndex, float y, float height, float wordHeight, float[] ufp)
        {
            // Nothing is shifted when the column has no records, that is when arrayIndex is at or
            // past the end.
            if (arrayIndex >= textList.Count)
                return;
            if (align == TextAlignmentType.Center)
            {
                int arrayIndex1 = arrayIndex;
                TextRecordInfo tr1 = (TextRecordInfo)textList[arrayIndex1];
                // Free space below the column is measured from its first record's top. For
                // example, y 0, height 100, top 0 and wordHeight 60 leave 40, so Center moves
                // every record from arrayIndex on down by 20.
                float v_height2 = height - wordHeight + y - tr1.top;
                if (v_height2 > 0)
                {
                    for (; arrayIndex1 < textList.Count; ++arrayIndex1)
                    {
                        TextRecordInfo newTr = (TextRecordInfo)textList[arrayIndex1];
                        newTr.top = newTr.top + v_height2 / 2;
                    }
                    // ufp[3] grows by the same shift, so the tallest extent reflects the moved
                    // column.
                    ufp[3] += v_height2 / 2;
                }
            }
            else if (align == TextAlignmentType.Right)
            {
                int arrayIndex2 = arrayIndex;
                TextRecordInfo tr2 = (TextRecordInfo)textList[arrayIndex2];
                // Right alignment moves the column down by all of the free space, putting its last
                // character at the bottom edge.
                float v_height2 = height - wordHeight + y - tr2.top;
                if (v_height2 > 0)
                {
                    for (; arrayIndex2 < textList.Count; ++arrayIndex2)
                    {
                        TextRecordInfo newTr2 = (TextRecordInfo)textList[arrayIndex2];
                        newTr2.top += v_height2;
                    }
                    ufp[3] += v_height2;
                }
            }
        }

        /// <summary>
        /// 通过字长的起始位置索引寻找相对应的Font属性对象
        /// </summary>
        /// <param name="fontSettings">相应Font属性对象集合</param>
        /// <param name="wordIndex">文本属性起始位置索引</param>
        /// <param name="fontIndex">添加属性的整数值</param>
        /// <returns>相应的Font属性对象</returns>
        private static FontSetting FindFontSetting(FontSettingCollection fontSettings, int wordIndex, ref int fontIndex)
        {
            // Scans forward from the caller's fontIndex and skips zero-length runs. It returns the
            // first run whose range [StartIndex, StartIndex + Length) contains wordIndex, and
            // leaves fontIndex on that run so the next, larger index resumes there.
            while (fontIndex < fontSettings.Count)
            {
                FontSetting fs = fontSettings[fontIndex];
                if (0 == fs.Length)
                {
                }
                else if (fs.StartIndex <= wordIndex && fs.StartIndex + fs.Length > wordIndex)
                {
                    return fs;
                }
                fontIndex++;
            }
            //得到默认字体样式
            return fontSettings[0];
        }

        /// <summary>
        /// 绘制文本字符信息
        /// </summary>
        /// <param name="g">绘图图面</param>
        /// <param name="textFont">字体</param>
        /// <param name="brush">单色画笔</param>
        /// <param name="oneWord">文字的大小</param>
        /// <param name="textList">存储文本信息标签的集合</param>
        /// <param name="adjx">X坐标微调</param>
        /// <param name="adjy">Y坐标微调</param>
        /// <param name="isDoubleStrike">是否双倍绘制</param>
        private static void DrawingWord(AbstractGraphics g, Font textFont, Brush brush, SizeF oneWord, ArrayList textList, float adjx, float adjy, bool isDoubleStrike)
        {
            // With no brush given, a SolidBrush is made per record from its fontColor, the
            // previous one is disposed, and the positions that use lineMaxWidth from HandlingWord3
            // are selected.
            bool isColorChange = false;
            if (brush == null)
            {
                isColorChange = true;
            }
            for (int i = 0; i < textList.Count; i++)
            {
                TextRecordInfo ti = (TextRecordInfo)textList[i];
                // The adjustment is added to the stored records, so it persists if the list is
                // drawn again.
                ti.left += adjx;
                ti.top += adjy;
                if (isColorChange)
                {
                    if (brush != null)
                    {
                        brush.Dispose();
                    }
                    brush = new SolidBrush(ti.fontColor);
                }
                string str = ti.text;
                int degree = 90;
                Font theTextFont = null == ti.font ? textFont : ti.font;
                // '\n' records are only line markers and are not drawn.
                if ('\n' != str[0])
                {
                    if (RenderingUtil.IsCharNeedRotateInVertical(str[0]))
                    {
                        // Each rotated character saves the graphics state and restores it
                        // afterwards, so its transform does not affect the next character.
                        GraphicsState state = g.Save();
                        if (12290 == str[0])
                        {
                            // The character with code 12290 is mirrored across the vertical line
                            // through its center (x becomes 2*left + width - x) and then rotated
                            // about its center before drawing.
                            Matrix mt = new Matrix(-1, 0, 0, 1, (float)(2 * ti.left) + ti.width, 0f);
                            mt.RotateAt(degree, new PointF(ti.left + ti.width / 2, ti.top + ti.height / 2));
                            g.MultiplyTransform(mt);
                            g.DrawString(str, theTextFont, brush, ti.left + (ti.width - ti.height) / 2, ti.top - (ti.width - ti.height) / 2);
                        }
                        else
                        {
                            if (65392 == str[0])
                            {
                                // The character with code 65392 is rotated the other way, by -90
                                // degrees.
                                degree = -90;
                            }
                            float tempX = ti.left, tempY = ti.top;
                            if (isColorChange)
                            {
                                tempX = ti.left - (ti.width - ti.lineMaxWidth) / 2;
                                tempY = ti.top - (ti.height - ti.width) / 2;
                            }
                            // Moves the origin to the character's center and rotates there.
                            // Drawing at minus half its size then keeps the rotated glyph centred
                            // in its cell.
                            g.TranslateTransform(tempX + ti.width / 2, tempY + ti.height / 2);
                            g.RotateTransform(degree);
                            g.DrawString(str, theTextFont, brush, -ti.width / 2, -ti.height / 2);

                            RectangleF wordBound = new RectangleF(-ti.width / 2, -ti.height / 2, ti.width, ti.height);
                            if (isDoubleStrike && !char.IsWhiteSpace(str[0]))
                            {
                                DrawDoubleStrikeThrough(g, str, theTextFont, brush, wordBound, null);
                            }
                        }
                        g.Restore(state);
                    }
                    else
                    {
                        // Upright characters are centred horizontally in the column. For example,
                        // a glyph 8 wide in a 12-wide cell is drawn 2 to the right of left.
                        RectangleF wordBound = new RectangleF((ti.left - (ti.width - oneWord.Width) / 2), ti.top, ti.width, ti.height);
                        if (isColorChange)
                        {
                            //单个字符侧面显示时中文标点应该靠右显示
                            if ('、' == str[0])
                                g.DrawString(str, theTextFont, brush, ti.left + ti.lineMaxWidth / 2, ti.top - ti.height * 5 / 8);
                            else
                                g.DrawString(str, theTextFont, brush, ti.left - (ti.width - ti.lineMaxWidth) / 2, ti.top);
                        }
                        else
                        {
                            // Without per-record colors, the default cell width oneWord.Width is
                            // used for centring instead of lineMaxWidth.
                            g.DrawString(str, theTextFont, brush, ti.left - (ti.width - oneWord.Width) / 2, ti.top);
                        }

                        if (isDoubleStrike && !char.IsWhiteSpace(str[0]))
                        {
                            DrawDoubleStrikeThrough(g, str, theTextFont, brush, wordBound, null);
                        }
                    }
                }
            }
            // Only a brush created here is disposed. A caller's brush is left to its owner.
            if (isColorChange && brush != null)
            {
                brush.Dispose();
            }
        }

        /// <summary>
        /// 获取层叠文本的尺寸
        /// </summary>
        /// <param name="g">绘图图面</param>
        /// <param name="isCallByPdf">是否需要生成Pdf</param>
        /// <param name="text">文本信息</param>
        /// <param name="font">字体</param>
        /// <param name="layoutArea">大小</param>
        /// <returns></returns>
        private static Size GetStackedTextSize(AbstractGraphics g, bool isCallByPdf, string text, Font font, SizeF layoutArea)
        {
            // Sizes come from fixed steps of the "H" measurement, one height per character and one
            // width per column, not from each character's own size.
            SizeF oneWord = g.MeasureString("H", font);
            oneWord.Width = ToCeilingInt(oneWord.Width);
            oneWord.Height = ToCeilingInt(oneWord.Height);

            // The measurement above is made even for empty text, which returns 0 by 0.
            if (null == text || text.Length == 0)
            {
                return new Size(0, 0);
            }

            // The size starts at one column wide and one character tall, so any non-empty text is
            // at least that large.
            float width = oneWord.Width;
            float height = oneWord.Height;
            bool isOverFlow = false; //是否溢出区域
            float oHeight = 0;  //最大真实的Height值
            float wordHeight = 0;

            Regex reg = new Regex(@"(\s){1,}");
            MatchCollection matchs = reg.Matches(text);
            int wordIndex = 0;
            if (matchs.Count > 0)
            {
                string word = "";
                for (int i = 0; i < matchs.Count; i++)
                {
                    if (i == 0)//开始字符为空字符
                    {
                        if (matchs[i].Index != 0)
                        {
                            word = text.Substring(0, matchs[i].Index);
                        }
                    }
                    else
                    {
                        wordIndex = matchs[i - 1].Index + matchs[i - 1].Length;
                        word = text.Substring(wordIndex, matchs[i].Index - (matchs[i - 1].Index + matchs[i - 1].Length));
                    }
                    // If a word does not fit in what is left of a non-empty column, the column
                    // ends first so the word starts whole in a new one.
                    if (wordHeight != 0 && wordHeight + oneWord.Height * word.Length > layoutArea.Height)
                    {
                        width += oneWord.Width;
                        wordHeight = 0;
                    }

                    for (int j = 0; j < word.Length; j++)
                    {
                        string str = word.Substring(j, 1);

                        SizeF wordLayout = g.MeasureString(str, font);

                        // A word longer than a whole column still breaks per character. isOverFlow
                        // is set and oHeight records the column height at that break; j-- retries
                        // the character in the new column.
                        if (wordHeight + oneWord.Height > layoutArea.Height && !(wordHeight == 0))
                        {
                            width += oneWord.Width;
                            oHeight = wordHeight;
                            wordHeight = 0;
                            isOverFlow = true;
                            j--;
                        }
                        else
                            wordHeight += oneWord.Height;
                    }
                    if (wordHeight > height)
                    {
                        height = wordHeight;
                    }
                    // Only the first '\n' in a whitespace run is honoured. Characters before it
                    // extend the current column, the newline always starts a new column, and
                    // characters after it begin that column.
                    int newlineIndex = matchs[i].Value.IndexOf('\n');
                    if (newlineIndex >= 0)
                    {
                        for (int j = 0; j < newlineIndex; j++)
                        {
                            // A separator that overflows starts a new column and the rest of the
                            // run is ignored.
                            if (wordHeight + oneWord.Height > layoutArea.Height && !(wordHeight == 0))
                            {
                                width += oneWord.Width;
                                wordHeight = 0;

                                break;
                            }
                            else
                                wordHeight += oneWord.Height;
                        }
                        width += oneWord.Width;
                        wordHeight = 0;
                        for (int j = newlineIndex + 1; j < matchs[i].Length; j++)
                        {
                            if (wordHeight + oneWord.Height > layoutArea.Height && !(wordHeight == 0))
                            {
                                width += oneWord.Width;
                                wordHeight = 0;

                                break;
                            }
                            else
                                wordHeight += oneWord.Height;
                        }
                    }
                    else
                    {
                        for (int j = 0; j < matchs[i].Length; j++)
                        {
                            if (wordHeight + oneWord.Height > layoutArea.Height && !(wordHeight == 0))
                            {
                                width += oneWord.Width;
                                wordHeight = 0;

                                break;
                            }
                            else
                                wordHeight += oneWord.Height;
                        }
                    }

                    // After the last whitespace run, the remaining word is sized with the same
                    // whole-word and per-character rules.
                    if (i == matchs.Count - 1)
                    {
                        word = text.Substring(matchs[i].Index + matchs[i].Length, text.Length - (matchs[i].Index + matchs[i].Length));
                        if (wordHeight != 0 && wordHeight + oneWord.Height * word.Length > layoutArea.Height)
                        {
                            width += oneWord.Width;
                            wordHeight = 0;
                        }

                        for (int j = 0; j < word.Length; j++)
                        {
                            string str = word.Substring(j, 1);

                            SizeF wordLayout = g.MeasureString(str, font);

                            if (wordHeight + oneWord.Height > layoutArea.Height && !(wordHeight == 0))
                            {
                                width += oneWord.Width;
                                oHeight = wordHeight;
                                wordHeight = 0;
                                isOverFlow = true;
                                j--;
                            }
                            else
                                wordHeight += oneWord.Height;
                        }
                        if (wordHeight > height)
                        {
                            height = wordHeight;
                        }
                    }
                }
            }
            else
            {
                // Without whitespace, the text only breaks per character. For example, with a
                // column height of 50, a step of 10 and width 12, "abcdefg" fills 50, then "fg"
                // starts a second column, giving 24 by 50.
                for (int j = 0; j < text.Length; j++)
                {
                    string str = text.Substring(j, 1);

                    SizeF wordLayout = g.MeasureString(str, font);

                    if (wordHeight + oneWord.Height > layoutArea.Height && !(wordHeight == 0))
                    {
                        width += oneWord.Width;
                        oHeight = wordHeight;
                        isOverFlow = true;
                        wordHeight = 0;
                        j--;
                    }
                    else
                        wordHeight += oneWord.Height;
                }
                if (wordHeight > height)
                {
                    height = wordHeight;
                }
            }
            // When any per-character break happened, the height reported is the column height at
            // the last such break rather than the tallest column.
            if (isOverFlow)
                height = oHeight;
            // Adding 0.5 and truncating rounds both sizes to the nearest integer for non-negative
            // values.
            return new Size((int)(width + 0.5f), (int)(height + 0.5f));
        }
        #endregion
    }
}

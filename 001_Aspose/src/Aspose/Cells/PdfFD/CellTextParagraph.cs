/*
 * Lays out the text of one cell as a paragraph of lines for drawing. The abstract
 * CellTextParagraph stores the cell's size, alignments and runs. Its init method rewrites the
 * cell's DataFormatRuns by splitting them at line feeds into text runs and NewLine runs, then
 * calls the subclass hooks in a fixed order: RemoveEndSpaces, AddLinesInParagraph, CalcContentSize
 * and SetLinesAlignment. Static helpers use regular expressions, chosen by edit language or by
 * right-to-left direction, to cut runs or strings into words, single characters, right-to-left
 * segments or symbol-range segments. CellTextParagraphFactory picks the normal-view, print-view
 * (horizontal or vertical) or shape subclass, attaches any visitor and options, and runs init
 * before returning it.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Rendering.TrueType;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.PdfFD
{
    #region "CellTextParagraph"
    internal abstract class CellTextParagraph
    {
        /// <summary>
        /// Read once when the type is first used and shared by every paragraph.
        /// </summary>
        protected static float gDpi = DPIUtil.GetDPI();
        internal static float gSuperOrSubScriptFontScale = 0.67f;

        protected float CellWidth = 0f;
        protected float CellHeight = 0f;
        protected bool Asterisk = false;
        protected bool[] newLineByCR = new bool[1];
        internal float ContentWidthPt = 0f;
        internal float ContentHeightPt = 0f;
        protected TextAlignmentType vAlignment;
        protected TextAlignmentType hAlignment;

        internal ArrayList Lines;
        internal GarmenixDocumentVisitor Visitor;

        protected CellInfo cellInfo;
        internal bool Asterisked = false;
        protected float mFontScale;
        protected double[] scale;

        internal ImageOrPrintOptions ImgOpt = null;

        /// <summary>
        /// Both alignments are worked out here from cellInfo.CellStyle, so the style must already
        /// be set. Layout does not run until init is called, which the factory does.
        /// </summary>
        protected CellTextParagraph(CellInfo cellInfo, float WidthPixel, float HeightPixel, float fontScale, double[] scale)
        {
            mFontScale = fontScale;
            this.scale = scale;
            this.cellInfo = cellInfo;
            Lines = new ArrayList();
            CellWidth = WidthPixel;
            CellHeight = HeightPixel;
            CalcHAlignment(cellInfo);
            CalcVAlignment(cellInfo);
            Asterisk = cellInfo.Asterisk;
        }

        /// <summary>
        /// Requires cellInfo.DataFormatRuns and CellStyle to be non-null. Null or empty runs are
        /// copied through unchanged. Every other run is replaced by the pieces between its line
        /// feeds.
        /// </summary>
        internal void init()
        {
            ArrayList formatRunsArrayList = new ArrayList();
            for (int i = 0; i < cellInfo.DataFormatRuns.Count; i++)
            {
                DataFormatRun dataFormat = (DataFormatRun)cellInfo.DataFormatRuns[i];
                if (dataFormat == null || dataFormat.Text == null || dataFormat.Text.Length == 0)
                {
                    formatRunsArrayList.Add(dataFormat);
                    continue;
                }

                // Carriage returns become spaces before the split, so "ab\r\ncd" becomes "ab
                // \ncd". That yields "ab " (or "ab" when wrapping trims it), a NewLine run, and
                // "cd".
                string text = dataFormat.Text.Replace('\r', ' ');
                int nPos = text.IndexOf('\n');
                while (nPos >= 0)
                {

                    DataFormatRun newDataFormat = new DataFormatRun();
                    newDataFormat.Font = dataFormat.Font;

                    newDataFormat.Text = text.Substring(0, nPos);
                    if (cellInfo.CellStyle.IsTextWrapped)
                    {
                        newDataFormat.Text = newDataFormat.Text.TrimEnd();
                    }
                    // Empty pieces before a line feed are dropped, so "\n\n" yields only two
                    // NewLine runs. Those pieces take the default run type, while the final piece
                    // keeps the source run's type.
                    if (newDataFormat.Text.Length > 0)
                    {
                        formatRunsArrayList.Add(newDataFormat);
                    }

                    newDataFormat = new DataFormatRun();
                    newDataFormat.Font = dataFormat.Font;
                    newDataFormat.Text = "";
                    newDataFormat.type = DataFormatRunType.NewLine;
                    formatRunsArrayList.Add(newDataFormat);
                    text = text.Substring(nPos + 1);
                    nPos = text.IndexOf('\n');
                }
                // The remainder after the last line feed is kept when it has text. It is also kept
                // when it comes from the last run, even if empty, so text ending in "\n" still
                // ends with an empty run.
                if (text.Length > 0 || i == cellInfo.DataFormatRuns.Count - 1)
                {
                    DataFormatRun newDataFormat = new DataFormatRun();
                    newDataFormat.Text = text;
                    newDataFormat.Font = dataFormat.Font;
                    newDataFormat.type = dataFormat.type;
                    formatRunsArrayList.Add(newDataFormat);
                }
            }

            cellInfo.DataFormatRuns = formatRunsArrayList;
            // The order matters: the hooks work on the split runs, and line alignment needs the
            // content size that CalcContentSize fills in.
            RemoveEndSpaces(cellInfo);
            AddLinesInParagraph(scale);

            CalcContentSize();
            SetLinesAlignment(cellInfo);
        }

        protected abstract void SetLinesAlignment(CellInfo cellInfo);

        [JavaThrows(true)]
        protected abstract void AddLinesInParagraph(double[] defaultScale);

        protected abstract float GetFontSize(double size, float fontScale);

        [JavaThrows(true)]
        internal abstract void Draw(GarmenixCanvas canvas);
        protected abstract void CalcContentSize();

        private void CalcVAlignment(CellInfo cellInfo)
        {
            vAlignment = cellInfo.CellStyle.VerticalAlignment;
        }

        /// <summary>
        /// For a 90-degree rotation the vertical alignment becomes the horizontal one, with Top
        /// mapped to Right and Bottom to Left. For -90 the mapping is Top to Left and Bottom to
        /// Right. Any other vertical value, such as Center, is copied across as it is. Unrotated
        /// Fill text is laid out as Left.
        /// </summary>
        private void CalcHAlignment(CellInfo cellInfo)
        {
            hAlignment = cellInfo.HAlignment;
            if (cellInfo.CellStyle.RotationAngle == 90)
            {
                switch (cellInfo.CellStyle.VerticalAlignment)
                {
                    case TextAlignmentType.Top:
                        this.hAlignment = TextAlignmentType.Right;
                        break;

                    case TextAlignmentType.Bottom:
                        this.hAlignment = TextAlignmentType.Left;
                        break;

                    default:
                        this.hAlignment = cellInfo.CellStyle.VerticalAlignment;
                        break;
                }
            }
            else if (cellInfo.CellStyle.RotationAngle == -90)
            {
                switch (cellInfo.CellStyle.VerticalAlignment)
                {
                    case TextAlignmentType.Top:
                        this.hAlignment = TextAlignmentType.Left;
                        break;

                    case TextAlignmentType.Bottom:
                        this.hAlignment = TextAlignmentType.Right;
                        break;

                    default:
                        this.hAlignment = cellInfo.CellStyle.VerticalAlignment;
                        break;
                }
            }
            else
            {
                switch (hAlignment)
                {
                    case TextAlignmentType.Justify:
                        hAlignment = TextAlignmentType.Justify;
                        break;
                    case TextAlignmentType.Fill:
                        hAlignment = TextAlignmentType.Left;
                        break;
                }
            }
        }

        /// <summary>
        /// Hook run by init after the line-feed split and before AddLinesInParagraph; the base
        /// version leaves the runs untouched.
        /// </summary>
        protected virtual void RemoveEndSpaces(CellInfo cellInfo)
        {
        }

        internal static float CalculatePrintViewFontSize(double size, float fontScale)
        {
            return PageHelper.CalculatePrintViewFontSize(size, fontScale);
        }

        internal static float CalculateNormalViewFontSize(double size, float fontScale)
        {
            return PageHelper.CalculateNormalViewFontSize(size, fontScale);
        }



        /// <summary>
        /// Group 1 matches runs of Arabic or Hebrew block characters and group 2 matches runs of
        /// anything else, so a string is cut into alternating script segments.
        /// </summary>
        private static readonly Regex RTLRegex = new Regex(@"([\u0600-\u06ff\u0590-\u05FF]+)|([^\u0600-\u06ff\u0590-\u05FF]+)|([\w]+)");

        /// <summary>
        /// Auto splitting: whitespace runs, each single CJK or fullwidth character as its own word,
        /// and runs of any other non-space characters. CJK text can therefore break between any two
        /// ideographs.
        /// </summary>
        private static readonly Regex OneWordRegexForAuto = new Regex(@"(\s+)|([\u2E80-\u9FFF\uF900-\uFAFF\uFF00-\uFFEF])|([^\u2E80-\u9FFF\uF900-\uFAFF\uFF00-\uFFEF\s]+)");

        /// <summary>
        /// English splitting: alternating runs of whitespace and non-whitespace.
        /// </summary>
        private static readonly Regex OneWordRegexForEnglish = new Regex(@"(\s+)|(\S+)");

        /// <summary>
        /// CJK splitting: whitespace runs, a fullwidth opening parenthesis kept with the character
        /// or ASCII run after it, a fullwidth closing parenthesis kept with the one before it,
        /// ASCII runs, and otherwise single non-ASCII characters.
        /// </summary>
        private static readonly Regex OneWordRegexForCJK = new Regex(@"(\s+)|(\uff08(?:[^\u0000-\u007F]|[\u0021-\u007f]+))|((?:[^\u0000-\u007F]|[\u0021-\u007f]+)\uff09)|([\u0000-\u001F\u0021-\u007F]+)|([^\u0000-\u007F])");

        /// <summary>
        /// Right-to-left splitting: group 1 is runs of line feeds, then Latin letter runs, other
        /// ASCII runs, Hebrew and Arabic presentation-form runs, and runs of other non-ASCII
        /// characters.
        /// </summary>
        private static readonly Regex OneWordRegexForRTL = new Regex(@"(\n+)|([a-zA-Z]+)|([\u0000-\u007F-[a-zA-Z\n]]+)|([\uFB50-\uFDFF\uFE70-\uFEFF\u0590-\u05FF]+)|([\u0080-\uFFFF-[\uFB50-\uFDFF\uFE70-\uFEFF\u0590-\u05FF]]+)");

        /// <summary>
        /// Appends break offsets (the end of each word) to posList and does not clear it first.
        /// Group-1 matches add an offset only while none has been recorded yet. The end of the text
        /// is never added, and a trailing group-1 match removes the last recorded offset. A
        /// positive limit stops after that many word offsets. Example, English, "ab cd ": "ab" adds
        /// 2, " " adds nothing, "cd" adds 5, and the final " " pops 5, leaving [2].
        /// </summary>
        internal static void SplitWords(string text, DefaultEditLanguage defaultEditLanguage, bool isLineRTL, int limit, IntArrayList posList)
        {
            int length = text.Length;
            if (length < 1)
            {
                return;
            }
            int pos = 0;
            int count = 0;
            while (pos < length)
            {

                Match matcher;

                if (isLineRTL)
                {
                    matcher = OneWordRegexForRTL.Match(text, pos);
                }
                else
                {
                    matcher = GetOneWordRegex(defaultEditLanguage).Match(text, pos);
                }

                if (matcher.Success == true)
                {
                    pos += matcher.Length;

                    if (pos == length)
                    {
                        if (count > 0 && matcher.Groups[1].Success)
                        {
                            posList.Pop();
                        }
                        return;
                    }


                    if (matcher.Groups[1].Success)
                    {
                        if (count < 1)
                        {
                            posList.Add(pos);
                            count++;
                        }
                    }
                    else
                    {
                        posList.Add(pos);
                        count++;
                        if (limit > 0 && count >= limit)
                        {
                            return;
                        }
                    }
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Any language other than English or CJK falls back to the Auto pattern.
        /// </summary>
        private static Regex GetOneWordRegex(DefaultEditLanguage defaultEditLanguage)
        {
            Regex oneWordRegex;
            switch (defaultEditLanguage)
            {
                case DefaultEditLanguage.Auto:
                    oneWordRegex = OneWordRegexForAuto;
                    break;
                case DefaultEditLanguage.English:
                    oneWordRegex = OneWordRegexForEnglish;
                    break;
                case DefaultEditLanguage.CJK:
                    oneWordRegex = OneWordRegexForCJK;
                    break;
                default:
                    oneWordRegex = OneWordRegexForAuto;
                    break;
            }
            return oneWordRegex;
        }

        /// <summary>
        /// Rewrites the list in place, cutting each run into right-to-left and other segments with
        /// RTLRegex. New runs start without the source run's type and only gain the RTL flag. Text
        /// must be non-null for every run.
        /// </summary>
        internal static void SeperateFormatRunsForRTL(ArrayList dataFormatRuns, bool IsLineRTL)
        {
            ArrayList formatRunsArrayList = new ArrayList();
            bool flag = false;
            for (int i = 0; i < dataFormatRuns.Count; i++)
            {
                DataFormatRun dataFormatRun = (DataFormatRun)dataFormatRuns[i];
                Font font = dataFormatRun.Font;
                int length = dataFormatRun.Text.Length;
                int startIndex = 0;
                while (startIndex < length)
                {
                    Match match = RTLRegex.Match(dataFormatRun.Text.Substring(startIndex));
                    startIndex += match.Length;
                    DataFormatRun tmpDataFormatRun = new DataFormatRun();
                    if (match.Groups[1].Success)
                    {
                        // The flag carries across runs. Once the first right-to-left segment
                        // appears, a preceding run starting with "(" is also marked RTL, and every
                        // later segment is marked too.
                        if (!flag && formatRunsArrayList.Count > 0)
                        {
                            DataFormatRun tmp = (DataFormatRun)formatRunsArrayList[formatRunsArrayList.Count - 1];
                            if (tmp.Text.StartsWith("("))
                                tmp.type |= DataFormatRunType.RTL;
                        }
                        flag = true;
                        tmpDataFormatRun.type |= DataFormatRunType.RTL;
                    }
                    // Non-right-to-left segments are marked RTL when the whole line is
                    // right-to-left or after any right-to-left segment has been seen.
                    if (match.Groups[2].Success && (IsLineRTL || flag))
                    {
                        tmpDataFormatRun.type |= DataFormatRunType.RTL;
                    }
                    tmpDataFormatRun.Text = match.Value;
                    tmpDataFormatRun.Font = font;
                    formatRunsArrayList.Add(tmpDataFormatRun);
                }
            }

            dataFormatRuns.Clear();
            dataFormatRuns.AddRange(formatRunsArrayList);
        }

        /// <summary>
        /// Replaces each run with one run per element returned by StringToInt32CharArray, keeping
        /// its font and type. Asterisk runs stay whole.
        /// </summary>
        internal static void SeperateFormatRunsByChar(ArrayList dataFormatRuns)
        {
            ArrayList al = new ArrayList();
            for (int k = 0; k < dataFormatRuns.Count; k++)
            {
                DataFormatRun srcDataFormatRun = (DataFormatRun)dataFormatRuns[k];
                if (srcDataFormatRun.type == DataFormatRunType.Asterisk)
                {
                    al.Add(srcDataFormatRun);
                    continue;
                }
                Int32Char[] ints = Int32CharUtil.Instance.StringToInt32CharArray(srcDataFormatRun.Text);
                foreach (Int32Char ch in ints)
                {
                    DataFormatRun tmpDataFormatRun = new DataFormatRun();

                    tmpDataFormatRun.Text = Int32CharUtil.Instance.Int32CharToInt16CharString(ch.CharCode);
                    tmpDataFormatRun.Font = srcDataFormatRun.Font;
                    tmpDataFormatRun.type = srcDataFormatRun.type;
                    al.Add(tmpDataFormatRun);
                }
            }

            dataFormatRuns.Clear();
            dataFormatRuns.AddRange(al);
        }

        /// <summary>
        /// Uses the Auto word pattern and assumes the text has no Arabic characters.
        /// </summary>
        internal static void SeperateFormatRunsBySpace(ArrayList dataFormatRuns, bool isLineRTL)
        {
            SeperateFormatRunsBySpace(dataFormatRuns, DefaultEditLanguage.Auto, isLineRTL, false);
        }

        /// <summary>
        /// Only NormalText runs with text are split into word runs; all other runs pass through
        /// unchanged. The right-to-left pattern is used when the line is right-to-left or contains
        /// Arabic. Only a right-to-left line reverses the order of the words within each run.
        /// </summary>
        internal static void SeperateFormatRunsBySpace(ArrayList dataFormatRuns, DefaultEditLanguage defaultEditLanguage, bool isLineRTL,
            bool isContainArabicChars)
        {
            ArrayList al = new ArrayList();
            for (int k = 0; k < dataFormatRuns.Count; k++)
            {
                DataFormatRun dataFormatRun = (DataFormatRun)dataFormatRuns[k];
                if (dataFormatRun.type != DataFormatRunType.NormalText || string.IsNullOrEmpty(dataFormatRun.Text))
                {
                    al.Add(dataFormatRun);
                    continue;
                }
                ArrayList tmpList = new ArrayList();
                Font font = dataFormatRun.Font;
                int length = dataFormatRun.Text.Length;
                int startIndex = 0;
                while (startIndex < length)
                {
                    Match match;
                    if (isLineRTL | isContainArabicChars)
                    {
                        match = OneWordRegexForRTL.Match(dataFormatRun.Text, startIndex);
                    }
                    else
                    {
                        match = GetOneWordRegex(defaultEditLanguage).Match(dataFormatRun.Text, startIndex);
                    }
                    if (match.Success)
                    {
                        DataFormatRun tmpDataFormatRun = new DataFormatRun();

                        tmpDataFormatRun.Text = match.Value;
                        tmpDataFormatRun.Font = font;
                        tmpDataFormatRun.type = dataFormatRun.type;
                        tmpList.Add(tmpDataFormatRun);
                        startIndex += match.Length;
                    }
                    else
                    {
                        break;
                    }
                }
                if (isLineRTL)
                {
                    tmpList.Reverse();
                }
                al.AddRange(tmpList);
            }
            dataFormatRuns.Clear();
            dataFormatRuns.AddRange(al);
        }

        internal static ArrayList SeperateStringBySymbol(string text)
        {
            ArrayList als = new ArrayList();
            int length = text.Length;
            int startIndex = 0;
            while (startIndex < length)
            {
                Match match = SymbolRegex.Match(text, startIndex);
                if (match.Success)
                {
                    als.Add(match.Value);
                    startIndex += match.Length;
                }
                else
                {
                    break;
                }
            }
            return als;
        }

        private static readonly Regex SymbolRegex = new Regex(@"([\uF020-\uF0FF]+)|([^\uF020-\uF0FF]+)");

        /// <summary>
        /// Fill alignment never wraps, even when the wrap flag is set. Otherwise wrapping follows
        /// the wrap flag, justify or distributed alignment in either direction, or vertical text
        /// (rotation 255).
        /// </summary>
        internal static bool IsWrapText(Style style)
        {
            if (style.HorizontalAlignment == TextAlignmentType.Fill)
                return false;

            return style.IsTextWrapped
                   || style.VerticalAlignment == TextAlignmentType.Justify
                   || style.VerticalAlignment == TextAlignmentType.Distributed
                   || style.HorizontalAlignment == TextAlignmentType.Justify
                   || style.HorizontalAlignment == TextAlignmentType.Distributed
                   || style.RotationAngle == 255;
        }

        internal static bool IsHDistuributed(Style style)
        {
            return style.HorizontalAlignment == TextAlignmentType.Distributed;
        }

        internal static bool IsVDistuributed(Style style)
        {
            return style.VerticalAlignment == TextAlignmentType.Distributed;
        }

        /// <summary>
        /// True only when the style asks for justify-distributed and print options are present with
        /// CJK as the edit language; with ImgOpt null it is always false.
        /// </summary>
        protected bool IsJustifyDistributed()
        {
            return cellInfo.CellStyle.IsJustifyDistributed && ImgOpt != null &&
                ImgOpt.DefaultEditLanguage == DefaultEditLanguage.CJK;
        }
    }

    /// <summary>
    /// Each factory method builds a paragraph and runs init, so the result already has its lines
    /// and content size.
    /// </summary>
    internal class CellTextParagraphFactory
    {
        internal static CellTextParagraphNormalView CreateNormalView(CellInfo cellInfo, float widthPixel, float heightPixel)
        {
            CellTextParagraphNormalView para = new CellTextParagraphNormalView(cellInfo, widthPixel, heightPixel);
            para.init();
            return para;
        }

        internal static CellTextParagraph CreatePrintView(CellInfo cellInfo, float widthPixel, float heightPixel, float fontScale, double[] scale, GarmenixDocumentVisitor vistor, bool isVertical)
        {
            return CreatePrintView(cellInfo, widthPixel, heightPixel, fontScale, scale, vistor, isVertical, null);
        }

        /// <summary>
        /// Visitor and ImgOpt are assigned before init so they are already in place when init runs
        /// the layout hooks.
        /// </summary>
        internal static CellTextParagraph CreatePrintView(CellInfo cellInfo, float widthPixel, float heightPixel, float fontScale, double[] scale, GarmenixDocumentVisitor vistor,
            bool isVertical, ImageOrPrintOptions imgOpt)
        {
            CellTextParagraph para;
            if (isVertical)
            {
                para = new VCellTextParagraphPrintView(cellInfo, widthPixel, heightPixel, fontScale, scale);
            }
            else
            {
                para = new HCellTextParagraphPrintView(cellInfo, widthPixel, heightPixel, fontScale, scale);
            }

            para.Visitor = vistor;
            para.ImgOpt = imgOpt;
            para.init();
            return para;
        }

        /// <summary>
        /// Leaves Visitor and ImgOpt null.
        /// </summary>
        internal static ShapeCellTextParagraphPrintView CreateShapePrintView(CellInfo cellInfo, float widthPixel, float heightPixel, float fontScale, double[] scale)
        {
            ShapeCellTextParagraphPrintView para = new ShapeCellTextParagraphPrintView(cellInfo, widthPixel, heightPixel, fontScale, scale);
            para.init();
            return para;
        }
    }
    #endregion

}

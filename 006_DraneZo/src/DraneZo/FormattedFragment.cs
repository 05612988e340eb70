/*
 * Holds text that a subclass breaks into laid-out lines through FormatLines, and places those
 * lines on a page one at a time in TryLayout. Each line carries an origin whose X serves as the
 * line width and whose Y as its height, along with annotations, a source page and an operator
 * context. Lines are formatted once and cached behind the laid-out flag, so repeated TryLayout
 * calls use up the remaining lines. Resource entries from a line's source page are merged into the
 * target page before its operators are emitted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using DraneZo.Operators;
using Color = DraneZo.Color;
using Image = DraneZo.Image;
using PageInfo = DraneZo.PageInfo;
using Rectangle = DraneZo.Rectangle;

namespace DraneZo
{
    /// <summary>
    ///     Helper object to display Formatted Text.
    /// </summary>
    public abstract class FormattedFragment : BaseParagraph
    {
        protected internal string text;

        protected internal RectangleF rectangle;

        /// <summary>
        /// The pending lines. TryLayout removes each line once it has placed it.
        /// </summary>
        private IList<PageAnnotationContext> lines;

        private bool isLaidOut;

        internal FormattedFragment(string text)
        {
            this.text = text;
            SetLines(new List<PageAnnotationContext>());
        }

        internal IList<PageAnnotationContext> GetLines() => lines;

        internal void SetLines(IList<PageAnnotationContext> liOperators) => lines = liOperators;

        internal bool IsLaidOut() => isLaidOut;

        internal void SetLaidOut(bool hasProcessedChart) => isLaidOut = hasProcessedChart;

        /// <summary>
        /// Sums the Y of every remaining line's origin, which serves as its height. For example,
        /// lines with Y values 12 and 14 give 26.
        /// </summary>
        internal double GetTotalHeight()
        {
            var result = 0.0;
            foreach (var line in GetLines())
                result += line.GetOrigin().Y;
            return result;
        }

        /// <summary>
        /// Returns at once when the source page lacks the resource entry. Otherwise it makes sure
        /// the target has one, then checks two sub-entries: if the target lacks a sub-entry, or
        /// lacks any key the source has in it, the target's entry is replaced with the result of
        /// bnir on the source entry and hkae is called on the target page.
        /// </summary>
        internal static void MergeFooterResources(Page pagefrom, Page pageto)
        {
            var sourceResources = pagefrom.hjxy.__na9da9eac0c02df734c1add76();
            var targetResources = pageto.hjxy.__na9da9eac0c02df734c1add76();
            if (sourceResources[MessageLookup.GetString(1580206073)] == null) return;
            if (targetResources[MessageLookup.GetString(1580206073)] == null)
                targetResources.AddChild(MessageLookup.GetString(1580206073),
                    new DictionaryNode((DocumentContext)targetResources));
            var sourceEntries = sourceResources[MessageLookup.GetString(1580206073)].__na9da9eac0c02df734c1add76();
            var targetEntries = targetResources[MessageLookup.GetString(1580206073)].__na9da9eac0c02df734c1add76();
            if (sourceEntries.ContainsKey(MessageLookup.GetString(1580727635)))
            {
                var sourceItems = sourceEntries[MessageLookup.GetString(1580727635)].__na9da9eac0c02df734c1add76();
                var flag = true;
                if (targetEntries.ContainsKey(MessageLookup.GetString(1580727635)))
                {
                    var targetItems = targetEntries[MessageLookup.GetString(1580727635)].__na9da9eac0c02df734c1add76();
                    foreach (var key in sourceItems.Keys())
                        if (!targetItems.ContainsKey(key))
                        {
                            flag = false;
                            break;
                        }
                }
                else
                {
                    flag = false;
                }

                if (!flag)
                {
                    targetResources.AddChild(MessageLookup.GetString(1580206073),
                                             pageto.hjxx.hfra().bnir(sourceResources[MessageLookup.GetString(1580206073)], true));
                    pageto.hkae();
                }
            }

            if (sourceEntries.ContainsKey(MessageLookup.GetString(1580250535)))
            {
                var sourceItems2 = sourceEntries[MessageLookup.GetString(1580250535)].__na9da9eac0c02df734c1add76();
                var flag2 = true;
                if (targetEntries.ContainsKey(MessageLookup.GetString(1580250535)))
                {
                    var targetItems2 = targetEntries[MessageLookup.GetString(1580250535)].__na9da9eac0c02df734c1add76();
                    foreach (var key2 in sourceItems2.Keys())
                        if (!targetItems2.ContainsKey(key2))
                        {
                            flag2 = false;
                            break;
                        }
                }
                else
                {
                    flag2 = false;
                }

                if (!flag2)
                {
                    targetResources.AddChild(MessageLookup.GetString(1580206073),
                                             pageto.hjxx.hfra().bnir(sourceResources[MessageLookup.GetString(1580206073)], true));
                    pageto.hkae();
                }
            }
        }

        internal abstract void FormatLines(Page page, double width, double height, double maxHeight,
            IList<PageAnnotationContext> lines, Matrix matrix, Matrix topMatrix);

        /// <summary>
        /// Removes lines whose origin is exactly (0, 0). The loop runs backwards so that removals
        /// do not shift lines not yet checked.
        /// </summary>
        private void RemoveEmptyLines()
        {
            if (GetLines().Count == 0) return;
            for (var i = GetLines().Count - 1; i >= 0; i--)
            {
                var operators = GetLines()[i];
                if (operators.GetOrigin().X != 0.0f)
                    continue;

                if (operators.GetOrigin().Y == 0.0f) GetLines().Remove(operators);
            }
        }

        /// <summary>
        /// Caps each line's Y at dHeight and keeps its X. For example, Y 900 with dHeight 700
        /// becomes 700.
        /// </summary>
        private void ClampLineHeights(IList<PageAnnotationContext> liSegments, double dHeight)
        {
            foreach (var segment in liSegments)
            {
                var pointF_Last = segment.GetOrigin();
                if (pointF_Last.Y <= dHeight)
                    continue;

                var pointF2 = segment.GetOrigin();
                segment.SetOrigin(new PointF(pointF2.X, Convert.ToSingle(dHeight)));
            }
        }

        /// <summary>
        /// Places the first pending line at (dLLX, dLLY) and moves the cursor past it. It returns
        /// false when there is too little room, and otherwise true only when no lines remain, or,
        /// on pages where hjyc holds, when the remaining height is below hjye.
        /// </summary>
        internal bool TryLayout(ref double dLLX, ref double dLLY, double dURY, bool bSingleImagePage, double aPageWidth,
            double aPageHeight, List<Operator> lstOperators, List<Operator> lstPostponedStateOperators, ref int nCount,
            Page pRealPage, MarginInfo margin, Table pCell, ref double dNextLineAdvance, bool bIsHeader, bool bSuccess)
        {
            // The fragment's own top margin is taken off before any space is measured.
            dLLY -= Margin.Top;
            RemoveEmptyLines();
            if (pRealPage.PageInfo.DefaultTextState.hmit() != null)
            {
                if (pRealPage.Resources.Fonts == null) pRealPage.Resources.GetFonts(true);
                pRealPage.Resources.Fonts.Add(pRealPage.PageInfo.DefaultTextState.hmit(), out _);
            }

            // num is the vertical space available, and num3 is the largest line height allowed.
            // Inside a cell, num3 comes from the page height or from num, less the cell's vertical
            // margins.
            var dWidth = aPageWidth - (margin.Right + margin.Left);
            var num    = dLLY - margin.Bottom;
            if (aPageHeight < 0.0 || (bSuccess && pRealPage.Header != null && pRealPage.Header.IsClipExtraContent))
                num = dLLY - aPageHeight;
            if (pCell != null && !bSuccess) num -= pRealPage.PageInfo.Margin.Bottom;
            // Less than 10 units of space counts as no room, and nothing is formatted.
            if (num < 10.0) return false;
            double num2 = 0;
            var    num3 = pRealPage.PageInfo.PureHeight - num2;
            if (pCell != null)
            {
                num2 = pCell.hlam();
                num3 = pCell.Top == 0.0f ? pRealPage.PageInfo.PureHeight - num2 : num;
                num3 -= pCell.Margin.Top + pCell.Margin.Bottom;
            }

            // Lines are formatted only on the first attempt. Later calls reuse the remaining
            // cached lines.
            if (!IsLaidOut())
            {
                GetLines().Clear();
                FormatLines(pRealPage, dWidth, num, num3, GetLines(),
                                       CreateTranslationMatrix(dLLX, dLLY, pRealPage.PageInfo),
                                       CreateTranslationMatrix(dLLX, dURY, pRealPage.PageInfo));
                ClampLineHeights(GetLines(), num3);
            }

            if (GetLines().Count == 0) return true;
            // When both of two lines exceed the space, FormatLines runs again into a list that is
            // then discarded, so the cached lines stay as they are, and the call reports no room.
            if (GetLines().Count == 2)
            {
                var pointF = GetLines()[0].GetOrigin();
                if (pointF.Y > num)
                {
                    pointF = GetLines()[1].GetOrigin();
                    if (pointF.Y > num)
                    {
                        FormatLines(pRealPage, dWidth, 1000.0, num3, new List<PageAnnotationContext>(),
                                               CreateTranslationMatrix(dLLX, dLLY, pRealPage.PageInfo),
                                               CreateTranslationMatrix(dLLX, dURY, pRealPage.PageInfo));
                        return false;
                    }
                }
            }

            var line = GetLines()[0];
            // Annotations are added only when the first line fits above the bottom margin. In
            // cells where hkzs is not -1, they are shifted right by dLLX.
            if (!bSingleImagePage && line.GetAnnotations() != null && !(dLLY - line.GetOrigin().Y < margin.Bottom - 0.1))
                for (var i = 1; i <= line.GetAnnotations().Count; i++)
                {
                    var annotation     = line.GetAnnotations()[i];
                    var annotationRect = annotation.Rect;
                    if (pCell != null && pCell.hkzs() != -1)
                        annotation.Rect = new Rectangle(annotationRect.LLX + dLLX, annotationRect.LLY,
                                                        annotationRect.URX + dLLX, annotationRect.URY, true);

                    pRealPage.Annotations.Add(annotation);
                }

            MergeFooterResources(line.GetPage(), pRealPage);
            // Marking the fragment laid out keeps the formatted lines for the next call, unless
            // bSuccess is set.
            if (!bSuccess) SetLaidOut(true);
            var flag = GetLines().Count > 1;
            var num4 = dLLY;
            var pointF2 = line.GetOrigin();
            // The line is refused if it would end below the bottom margin, with a tolerance of
            // 0.1. For example, dLLY 80, line height 20 and margin 72 give 60 < 71.9, so the call
            // returns false.
            if (num4 - pointF2.Y < margin.Bottom - 0.1) return false;
            if (dNextLineAdvance != 0.0)
            {
                var num5 = dLLX;
                pointF2 = line.GetOrigin();
                // Outside cells, a line that would pass the right page margin wraps: x returns to
                // the left margin, y drops by the previous advance, and this line's height becomes
                // the next advance.
                if (num5 + pointF2.X > pRealPage.PageInfo.Width - pRealPage.PageInfo.Margin.Right && pCell == null)
                {
                    dLLX             = pRealPage.PageInfo.Margin.Left;
                    dLLY             -= dNextLineAdvance;
                    dNextLineAdvance = line.GetOrigin().Y;
                }
            }

            var fontUtility = this;
            var num6        = (float)(dLLX + Margin.Left);
            var num7        = (float)dLLY;
            pointF2 = line.GetOrigin();
            var y    = num7 - pointF2.Y;
            pointF2 = line.GetOrigin();
            double num8;
            if (pointF2.X <= pRealPage.Rect.Width)
            {
                pointF2 = line.GetOrigin();
                num8    = pointF2.X;
            }
            else
            {
                num8 = pRealPage.Rect.Width;
            }

            var width = Convert.ToSingle(num8);
            pointF2 = line.GetOrigin();
            // The line's area runs from its top at dLLY down by its height, offset by the left
            // margin, with its width capped at the page width.
            fontUtility.rectangle = new RectangleF(num6, y, width, pointF2.Y);
            if (!bSingleImagePage)
            {
                if (rectangle.Width != 0.0f && rectangle.Height != 0.0f && !line.GetContext().__ndfc534d111ea00d884a9baf7())
                {
                    // Both inserts go at index 1, so GSave ends up before the matrix, and GRestore
                    // closes the pair. This keeps the line's transform from affecting later
                    // content.
                    line.GetContext().Insert(1, CreateConcatenateMatrix(dLLX, dLLY, pRealPage.PageInfo));
                    line.GetContext().Insert(1, new GSave());
                    line.GetContext().Add(new GRestore());
                    // Lines kept with the next paragraph go to the postponed list. A lone line
                    // only increments nCount instead of being emitted now.
                    if (IsKeptWithNext)
                    {
                        lstPostponedStateOperators.AddRange(line.GetContext().__n40e5550b0a2fb40c7f9e2b29());
                        if (GetLines().Count == 1)
                            nCount++;
                        else
                            lstOperators.AddRange(line.GetContext().__n40e5550b0a2fb40c7f9e2b29());
                    }
                    else
                    {
                        lstOperators.AddRange(line.GetContext().__n40e5550b0a2fb40c7f9e2b29());
                    }
                }

                GetLines().Remove(line);
                hewi(pRealPage,
                     new Rectangle(rectangle.X, rectangle.Y, rectangle.X + rectangle.Width,
                                   rectangle.Y + rectangle.Height, true));
            }

            // Headers advance the cursor sideways by the line width, and other content moves it
            // down by the line height.
            if (bIsHeader)
            {
                var num9 = dLLX;
                pointF2 = line.GetOrigin();
                dLLX    = num9 + pointF2.X;
            }
            else
            {
                var num10 = dLLY;
                pointF2 = line.GetOrigin();
                dLLY    = num10 - pointF2.Y;
            }

            if (pRealPage.hjyc())
                return GetTotalHeight() < pRealPage.hjye();
            return !flag;
        }

        /// <summary>
        /// Builds a y-flipping transform that maps (px, py) to (x + px, y - py). For example, (5,
        /// 10) with an origin of (100, 700) becomes (105, 690).
        /// </summary>
        internal virtual Matrix CreateTranslationMatrix(double x, double y, PageInfo pageInfo)
        {
            return new Matrix(1.0, 0.0, 0.0, -1.0, x, y);
        }

        internal virtual ConcatenateMatrix CreateConcatenateMatrix(double x, double y, PageInfo pageInfo)
        {
            return new ConcatenateMatrix(1.0, 0.0, 0.0, -1.0, x, y);
        }

        /// <summary>
        /// Formats the text on a fresh page with an identity matrix, passing fontSize as the width
        /// argument, and returns the first line's X. With no lines produced, indexing the empty
        /// list throws.
        /// </summary>
        internal double MeasureWidth(double fontSize)
        {
            var document              = new Document();
            var page                  = document.Pages.Add();
            IList<PageAnnotationContext> list = new List<PageAnnotationContext>();
            var         matrix2Double = new Matrix(1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
            FormatLines(page, fontSize, 1000.0, 1000.0, list, matrix2Double, matrix2Double);
            return list[0].GetOrigin().X;
        }

        /// <summary>
        /// Closes an element it never opens, so the caller must start the element before calling.
        /// </summary>
        internal override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteString(text);
            base.WriteXml(writer);
            writer.WriteEndElement();
        }

        internal override void ReadXml(XmlReader reader)
        {
            text = reader.ReadString();
            base.ReadXml(reader);
        }

        /// <summary>
        /// The target gets the same lines list instance, not a copy, so changes to either
        /// fragment's lines show in both. Margin is cloned.
        /// </summary>
        protected void CopyFields(FormattedFragment fragment)
        {
            fragment.SetLaidOut(IsLaidOut());
            fragment.SetLines(GetLines());
            fragment.Margin = Margin.Clone() as MarginInfo;
        }
    }
}

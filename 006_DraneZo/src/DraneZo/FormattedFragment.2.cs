/*
 * Base for laid-out pieces of content. Format, implemented by subclasses, splits the content into
 * a list of segments for the available width and height. Each LayoutFragment call emits the first
 * remaining segment at the current position and removes it, until the list is empty. The measured
 * flag keeps Format from running again, so segments left over carry across calls. MergeResources
 * copies form-related data between pages, and the two matrix helpers flip the y axis for drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneZo.Operators;
using DraneZo.Text;
using DraneZo.Annotations;
using System.Xml;

// ReSharper disable once CheckNamespace
namespace DraneZo
{
    /// <summary>
    /// FormattedFragment - part of the text fragment. Is result of the crossing fragment with layout path
    /// </summary>
    public abstract class FormattedFragment : BaseParagraph
    {
        /// <summary>
        /// Text part of the Fragment.
        /// </summary>
        protected internal string text;

        /// <summary>
        /// Gets rectangle of the image or table.
        /// </summary>
        protected internal System.Drawing.RectangleF rectangle = new System.Drawing.RectangleF();

        /// <summary>
        /// Remaining formatted segments; LayoutFragment consumes them from the front.
        /// </summary>
        private IList<PageLayout6> textsegments;
        /// <summary>
        /// When true, LayoutFragment skips Format and reuses the remaining segments.
        /// </summary>
        private bool _isMeasured;
        
        /// <summary>
        /// Any fragment.
        /// </summary>
        /// <param name="page">Page.</param>
        /// <param name="width">Width of texsegment.</param>
        /// <param name="height">Height of texsegment.</param>
        /// <param name="pageHeight">Height of currentpage.</param>
        /// <param name="list">List of texsegments.</param>
        /// <param name="pageMatrix">PageMatrix.</param>
        /// <param name="textAndGraphicsMatrix">Text and graphics matrix.</param>
        internal abstract void Format(Page page, double width, double height, double pageHeight, IList<PageLayout6> list,
            Matrix pageMatrix, Matrix textAndGraphicsMatrix);
        internal FormattedFragment(string text)
        {
            this.text = text;
            // Starts with an empty list so GetFragments is never null before the first Format.
            this.SetFragments(new List<PageLayout6>());
        }
        internal IList<PageLayout6> GetFragments()
        {
            return this.textsegments;
        }
        internal void SetFragments(IList<PageLayout6> segments)
        {
            this.textsegments = segments;
        }

        internal bool IsMeasured()
        {
            return _isMeasured;
        }
        internal void SetMeasured(bool value)
        {
            _isMeasured = value;
        }
         /// <summary>
         /// Sums the heights of the segments still waiting; for example, segments 20 and 15 high
         /// give 35, and an empty list gives 0.
         /// </summary>
         internal double GetTotalHeight()
        {
            double totHeight = 0;
            foreach (var textsegment in GetFragments())
            {
                totHeight += textsegment.GetTextSize().Y;
            }
            return totHeight;
        }

        /// <summary>
        /// Replaces the target page's FormsData with a copy of the source's when the source has an
        /// isIndexed or isTagged dictionary containing a key the target lacks. For example, source
        /// isIndexed keys {A, B} and target {A} trigger a copy. The whole FormsData entry is
        /// replaced rather than merged, and the target resources are refreshed after each
        /// replacement.
        /// </summary>
        internal static void MergeResources(Page source, Page target)
        {
            // If the source does not has FormsData, return
            var sourceFDAttrs = source.HelperInternalData.ToDictionary();
            var targetFDAttrs = target.HelperInternalData.ToDictionary();
            if (sourceFDAttrs["FormsData"] == null)
                return;


            // If the target has no FormsData, create an empty one
            if (targetFDAttrs["FormsData"] == null)
                targetFDAttrs.Set("FormsData", new PdfDictionary((INodeContainer)targetFDAttrs));

            var srcFDAT = sourceFDAttrs["FormsData"].ToDictionary();
            var tarFDAT = targetFDAttrs["FormsData"].ToDictionary();

            if (srcFDAT.Contains("isIndexed"))
            {
                var srcIsIndexed = srcFDAT["isIndexed"].ToDictionary();
                bool isMatch = true;

                if (tarFDAT.Contains("isIndexed"))
                {
                    var tarIsIndexed = tarFDAT["isIndexed"].ToDictionary();
                    foreach (string key in srcIsIndexed.Keys())
                    {
                        if (!tarIsIndexed.Contains(key))
                        {
                            isMatch = false;
                            break;
                        }
                    }
                }
                else
                {
                    isMatch = false;
                }

                if (!isMatch)
                {
                    targetFDAttrs.Set("FormsData", target.ParentDocument.GetResourceOptimizer().CopyObject(sourceFDAttrs["FormsData"], true));
                    target.UpdateResources();
                }
            }

            if (srcFDAT.Contains("isTagged"))
            {
                var srcIsTagged = srcFDAT["isTagged"].ToDictionary();
                bool isMatch = true;

                if (tarFDAT.Contains("isTagged"))
                {
                    var tarIsTagged = tarFDAT["isTagged"].ToDictionary();
                    foreach (string key in srcIsTagged.Keys())
                    {
                        if (!(tarIsTagged.Contains(key)))
                        {
                            isMatch = false;
                            break;
                        }
                    }
                }
                else
                {
                    isMatch = false;
                }
                if (!isMatch)
                {
                    targetFDAttrs.Set("FormsData", target.ParentDocument.GetResourceOptimizer().CopyObject(sourceFDAttrs["FormsData"], true));
                    target.UpdateResources();
                }
            }
        }


        /// <summary>
        /// Drops segments whose width and height are both zero. The loop runs backwards so removals
        /// do not shift entries that are still to be visited.
        /// </summary>
        private void RemoveEmptyTextSegments()
        {
            if (GetFragments().Count == 0)
                return;
            for (var i = GetFragments().Count - 1; i >= 0;  i--)
            {
                var textsegment = GetFragments()[i];
                if (textsegment.GetTextSize().X == 0)
                {
                    if (textsegment.GetTextSize().Y == 0)
                    {
                        GetFragments().Remove(textsegment);
                    }
                }
            }
        }

         /// <summary>
         /// Caps each segment height at threshold and leaves its width unchanged; for example, 900
         /// with threshold 780 becomes 780, while a height equal to the threshold is kept.
         /// </summary>
         private void ClipSegmentHeights(IList<PageLayout6> tss, double threshold)
        {
            foreach (var tg in tss)
            {
                var y = tg.GetTextSize();

                if (!(y.Y > threshold))
                    continue;
                tg.SetTextSize(new System.Drawing.PointF(y.X, Convert.ToSingle(threshold)));
            }
        }

        /// <summary>
        /// Emits the first remaining segment at left/top and moves the position on. It returns
        /// false when nothing fits or more segments remain, and true when the fragment has
        /// finished; when the page reports more text, it instead compares the remaining height with
        /// the page's available text height. A false return can leave unplaced segments for the
        /// next call.
        /// </summary>
        internal bool LayoutFragment(ref double left, ref double top, double graphicsTop, bool isContainer, double rightMargin,
            double heightWithoutMargin, List<Operator> commands, List<Operator> mergeCommands, ref int MergeCommitOps,
            Page page, MarginInfo marginInfo, Table owner, ref double footerHeight, bool dirAgnos, bool isFooter)
        {
            top -= Margin.Top;
            RemoveEmptyTextSegments();
            // The default font is registered in the page resources, creating the font collection
            // first when none exists.
            if (page.PageInfo.DefaultTextState.GetFont() != null)
            {
                if (page.Resources.Fonts == null)
                    page.Resources.GetFonts(true);

                string tempName;
                page.Resources.Fonts.Add(page.PageInfo.DefaultTextState.GetFont(), out tempName);
            }

            var availableWidth = rightMargin - (marginInfo.Right + marginInfo.Left);
            var availableHeight = top - marginInfo.Bottom;

            // For a negative heightWithoutMargin, or a footer under a clipping header, the
            // available height is measured down to heightWithoutMargin instead of to the bottom
            // margin.
            if (heightWithoutMargin < 0 || (isFooter && page.Header != null && page.Header.IsClipExtraContent))
                availableHeight = top - heightWithoutMargin;


            if (owner != null && !isFooter)
                availableHeight -= page.PageInfo.Margin.Bottom;

            // With less than 10 units of height left, nothing is placed.
            if (availableHeight < 10)
                return false;


            double tableHeaderHeight = 0.0;
            var formattingHeight = page.PageInfo.PureHeight - tableHeaderHeight;
            // Inside a table, the formatting height subtracts the repeating row height and the
            // table's margins. For example, a pure height of 770, rows of 30 and margins of 5 and
            // 5 give 730. A table with a nonzero Top uses the available height instead.
            if(owner != null)
            {
                tableHeaderHeight = owner.GetRepeatingRowsHeight();
                formattingHeight = owner.Top == 0 ? page.PageInfo.PureHeight - tableHeaderHeight : availableHeight;
                formattingHeight -=  owner.Margin.Top + owner.Margin.Bottom;
            }

            // Formatting happens only once; the list is cleared first and tall segments are
            // clipped to the formatting height.
            if (!IsMeasured())
            {
                GetFragments().Clear();
                Format(page, availableWidth, availableHeight, formattingHeight, GetFragments(),
                GetPageMatrix(left, top, page.PageInfo),
                GetPageMatrix(left, graphicsTop, page.PageInfo));
                ClipSegmentHeights(GetFragments(), formattingHeight);
            }

            if (GetFragments().Count == 0)
                return true;

            // When both of two segments are taller than the available height, a reformat runs into
            // a throwaway list and the call reports failure, leaving the stored segments
            // unchanged.
            if (GetFragments().Count == 2 && GetFragments()[0].GetTextSize().Y > availableHeight &&
                GetFragments()[1].GetTextSize().Y > availableHeight)
            {
                IList<PageLayout6> tmpTextSegments = new List<PageLayout6>();
                Format(page, availableWidth, 1000, formattingHeight, tmpTextSegments,
                    GetPageMatrix(left, top, page.PageInfo), GetPageMatrix(left, graphicsTop, page.PageInfo));
                return false;
            }


            PageLayout6 textsegment = GetFragments()[0];

            if(!isContainer && !(top - textsegment.GetTextSize().Y < marginInfo.Bottom - 0.1))
            {
                if (textsegment.GetAnnotations() != null)
                {
                    // Annotations are indexed from 1 to Count here. Inside a table with a marked
                    // content id, they are shifted right by left.
                    for(int ind = 1; ind <= textsegment.GetAnnotations().Count; ind++)
                    {
                        var annot = textsegment.GetAnnotations()[ind];
                        var bounds = annot.Rect;
                        if (owner != null && owner.GetMarkedContentId() != -1)
                        {
                            annot.Rect = new Rectangle(bounds.LowerLeftX + left,
                                bounds.LowerLeftY, bounds.UpperRightX + left, bounds.UpperRightY, true);
                        }
                        page.Annotations.Add(annot);
                    }
                }
            }

            FormattedFragment.MergeResources(textsegment.GetPartOfPageContents(), page);

            // Footers are never marked measured, so they are formatted again on every call.
            if (!isFooter)
                SetMeasured(true);

            // True when more segments remain after this one; it makes the result false so the
            // caller calls again.
            bool isLastInColumn = GetFragments().Count > 1;


            double nextY = top;
            // A 0.1 tolerance applies; for example, top 100, a segment 70 high and a bottom margin
            // of 36 give 30 < 35.9, so the call returns false.
            if (nextY - textsegment.GetTextSize().Y < marginInfo.Bottom - 0.1)
                return false;

            if (footerHeight != 0.0)
            {
                double nextX = left;
                // Outside tables with a nonzero footerHeight, a segment that would cross the right
                // page margin wraps. Left returns to the left margin, top drops by footerHeight,
                // and footerHeight becomes this segment's height.
                if (nextX + textsegment.GetTextSize().X > page.PageInfo.Width - page.PageInfo.Margin.Right && owner == null)
                {
                    left = page.PageInfo.Margin.Left;
                    top = top - footerHeight;
                    footerHeight = textsegment.GetTextSize().Y;
                }
            }

            //Get bounds of fragment
            rectangle = new System.Drawing.RectangleF(Convert.ToSingle(left + Margin.Left),
                    Convert.ToSingle(top) - textsegment.GetTextSize().Y,
                    Convert.ToSingle(textsegment.GetTextSize().X > page.Rect.Width ? page.Rect.Width : textsegment.GetTextSize().X),
                    textsegment.GetTextSize().Y);

            if (!isContainer)
            {
                if (rectangle.Width != 0 && rectangle.Height != 0 && !textsegment.GetOperatorCollection().IsEmpty())
                {
                    // Both inserts go at index 1, so the operators become: first operator, GSave,
                    // matrix, rest, GRestore. The placement matrix is therefore scoped by the save
                    // and restore.
                    textsegment.GetOperatorCollection().Insert(1, 
                        CreateConcatenateMatrix(left, top, page.PageInfo));
                    textsegment.GetOperatorCollection().Insert(1, new GSave());
                    textsegment.GetOperatorCollection().Add(new GRestore());

                    // Kept-with-next output goes to mergeCommands. The last segment only
                    // increments MergeCommitOps, while earlier segments are also added to
                    // commands.
                    if (IsKeptWithNext)
                    {
                        mergeCommands.AddRange(textsegment.GetOperatorCollection().GetOperators());
                        if (GetFragments().Count == 1)
                            MergeCommitOps++;
                        else
                            commands.AddRange(textsegment.GetOperatorCollection().GetOperators());
                    }
                    else
                    {
                        commands.AddRange(textsegment.GetOperatorCollection().GetOperators());
                    }
                }
                GetFragments().Remove(textsegment);
                SetChanges(page, new Rectangle(rectangle.X, rectangle.Y, rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height, true));
                
            }

            // dirAgnos advances horizontally by the segment width; otherwise the position moves
            // down by its height.
            if (dirAgnos)
            {
                left += textsegment.GetTextSize().X;
            }
            else
            {
                top -= textsegment.GetTextSize().Y;
            }

            if (page.isTextMore())
            {
                double totHeight = GetTotalHeight();
                return totHeight < page.getAvailableTextHeight();
            }

            return !isLastInColumn;
        }

        /// <summary>
        /// Builds [1 0 0 -1 left top], which maps a point (x, y) to (x + left, top - y), so content
        /// is drawn downward from top.
        /// </summary>
        internal virtual Matrix GetPageMatrix(double left, double top, PageInfo pageInfo)
        {
            const int a = 1;
            const int b = 0;
            const int c = 0;
            const int d = -1;

            var e = left;
            var f = top;
            return new Matrix(a, b, c, d, e, f);
        }

        internal virtual DraneZo.Operators.ConcatenateMatrix CreateConcatenateMatrix(double left, double top, PageInfo pageInfo)
        {
            const double a = 1;
            const double b = 0;
            const double c = 0;
            const double d = -1;
            var e = left;
            var f = top;
            return new DraneZo.Operators.ConcatenateMatrix(a, b, c, d, e, f);
        }

        /// <summary>
        /// Formats into a page of a new document with identity matrices and height 1000, then
        /// returns the first segment's width. Format must produce at least one segment.
        /// </summary>
        internal double MeasureWidth(double len)
        {
            var doc = new Document();

            IList<PageLayout6> segments = new List<PageLayout6>();

            var matrix = new Matrix(1, 0, 0, 1, 0, 0);

            Format(doc.Pages.Add(), len, 1000, 1000, segments, matrix,
                matrix);

            return segments[0].GetTextSize().X;
        }

        internal override void WriteToXml(System.Xml.XmlTextWriter writer)
        {
            // Writes the text content inside an element the caller has already opened, then closes
            // that element.
            writer.WriteString(text);
            base.WriteToXml(writer);
            writer.WriteEndElement();
        }

        internal override void ReadXml(System.Xml.XmlReader reader)
        {
            text = reader.ReadString();
            base.ReadXml(reader);
        }

        /// <summary>
        /// The copy shares the same segment list object, so consuming segments through either
        /// fragment affects both; only the margin is cloned.
        /// </summary>
        protected void CopyFields(FormattedFragment fragment)
        {
            fragment.SetMeasured(IsMeasured());
            fragment.SetFragments(GetFragments());
            fragment.Margin = Margin.Clone() as MarginInfo;
        }

    }
}

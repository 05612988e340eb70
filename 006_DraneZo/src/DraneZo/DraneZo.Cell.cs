/*
 * Holds one table cell's content and formatting, measures and renders its paragraphs inside a
 * stored rectangle, draws its background, background image and border as operator lists, clones
 * itself and round-trips through XML. UpdateRectangle computes the rectangle that every layout and
 * drawing method reads. LayoutContent stores the remaining height, overflow flag, consumed
 * paragraph count and continuation flag, and RenderContent and DrawBorder read those back. So a
 * layout pass must precede rendering for the vertical alignment offset and the bottom-border
 * handling to take effect. A drawing render that the factory reports as successful removes the
 * consumed paragraphs, so a later render starts with the rest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Implements ICloneable through Clone, which deep-copies margin, border and paragraphs but not
    /// the layout state computed during rendering.
    /// </summary>
    public sealed class Cell : ICloneable
    {
        /// <summary>
        /// Created lazily by the DefaultCellTextState getter; WriteXml checks this field instead of
        /// the property so that an unused state is not created and written.
        /// </summary>
        private Text.TextState defaultCellTextState;

        /// <summary>
        /// Set by DrawBorder when the cell continues with no repeating rows; from then on every
        /// DrawBorder call drops the top border.
        /// </summary>
        private bool hideTopBorder;

        /// <summary>
        /// Corner flags accumulated by MarkRoundedCorners and passed to the background fill; they
        /// are only ever added, never cleared.
        /// </summary>
        private nex roundedCorners;

        /// <summary>
        /// Becomes true whenever Alignment is assigned, so the factory can tell an explicit Left
        /// from the default Left.
        /// </summary>
        private bool alignmentSet;

        private bool isNoBorder;

        private MarginInfo margin;

        private BorderInfo border;

        private Color backgroundColor;

        private string backgroundImageFile;

        private Image backgroundImage;

        private bool isOverrideByFragment;

        private Paragraphs paragraphs;

        /// <summary>
        /// Number of paragraphs the last ParagraphFactory run reported via bxzd.
        /// </summary>
        private int consumedParagraphs;

        private bool overflow;

        private bool isWordWrapped;

        private Rectangle rectangle;

        private VerticalAlignment verticalAlignment;

        private int colSpan;

        private int rowSpan;

        private double width;

        /// <summary>
        /// The rectangle's URY minus bxyz from the last LayoutContent run; RenderContent uses it
        /// for vertical alignment offsets.
        /// </summary>
        private double remainingHeight;

        /// <summary>
        /// True when the last layout left paragraphs that did not fit.
        /// </summary>
        private bool continuation;

        private bool repeatedRow;

        /// <summary>
        /// When set, the left border line is not drawn and the rectangle and background grow left
        /// by that line's width; suppressRight does the same on the right.
        /// </summary>
        private bool suppressLeft;

        private bool suppressRight;

        /// <summary>
        /// Checked together with RowSpan and ColSpan in UpdateRectangle to extend the rectangle
        /// over the rows above and the cells to the left.
        /// </summary>
        private bool merged;

        private HorizontalAlignment alignment = HorizontalAlignment.Left;

        /// <summary>
        /// Chains to the parameterless constructor, so the defaults are in place before the
        /// rectangle is stored.
        /// </summary>
        public Cell(Rectangle rect)
            : this()
        {
            SetRectangle(rect);
        }

        /// <summary>
        /// These defaults match the values WriteXml leaves out, so a cell read back without those
        /// attributes gets the same settings.
        /// </summary>
        public Cell()
        {
            BackgroundColor = Color.Empty;
            Paragraphs = new Paragraphs();
            VerticalAlignment = VerticalAlignment.Center;
            IsWordWrapped = true;
            ColSpan = 1;
            RowSpan = 1;
        }

        internal bool GetAlignmentSet()
        {
            return alignmentSet;
        }

        internal void SetAlignmentSet(bool value)
        {
            alignmentSet = value;
        }

        public bool IsNoBorder
        {
            get
            {
                return isNoBorder;
            }

            set
            {
                isNoBorder = value;
            }
        }

        public MarginInfo Margin
        {
            get
            {
                return margin;
            }

            set
            {
                margin = value;
            }
        }

        public BorderInfo Border
        {
            get
            {
                return border;
            }

            set
            {
                border = value;
            }
        }

        public Color BackgroundColor
        {
            get
            {
                return backgroundColor;
            }

            set
            {
                backgroundColor = value;
            }
        }

        [Obsolete("Property was expanded please use BackgroundImage")]
        public string BackgroundImageFile
        {
            get
            {
                return backgroundImageFile;
            }

            set
            {
                backgroundImageFile = value;
            }
        }

        public Image BackgroundImage
        {
            get
            {
                return backgroundImage;
            }

            set
            {
                backgroundImage = value;
            }
        }

        public HorizontalAlignment Alignment
        {
            get
            {
                return alignment;
            }

            // Marks the alignment as explicit even when the value equals the default Left.
            set
            {
                SetAlignmentSet(value: true);
                alignment = value;
            }
        }

        /// <summary>
        /// Never returns null: the first read creates an empty TextState and keeps it.
        /// </summary>
        public Text.TextState DefaultCellTextState
        {
            get
            {
                if (defaultCellTextState == null)
                {
                    defaultCellTextState = new Text.TextState();
                }
                return defaultCellTextState;
            }

            set
            {
                defaultCellTextState = value;
            }
        }

        public bool IsOverrideByFragment
        {
            get
            {
                return isOverrideByFragment;
            }

            set
            {
                isOverrideByFragment = value;
            }
        }

        public Paragraphs Paragraphs
        {
            get
            {
                return paragraphs;
            }

            set
            {
                paragraphs = value;
            }
        }

        /// <summary>
        /// Only LayoutContent and RenderContent update this count, through the private setter.
        /// </summary>
        internal int GetConsumedParagraphs()
        {
            return consumedParagraphs;
        }

        private void SetConsumedParagraphs(int value)
        {
            consumedParagraphs = value;
        }

        internal bool HasOverflow()
        {
            return overflow;
        }

        internal void SetOverflow(bool value)
        {
            overflow = value;
        }

        public bool IsWordWrapped
        {
            get
            {
                return isWordWrapped;
            }

            set
            {
                isWordWrapped = value;
            }
        }

        internal Rectangle GetRectangle()
        {
            return rectangle;
        }

        internal void SetRectangle(Rectangle value)
        {
            rectangle = value;
        }

        public VerticalAlignment VerticalAlignment
        {
            get
            {
                return verticalAlignment;
            }

            set
            {
                verticalAlignment = value;
            }
        }

        public int ColSpan
        {
            get
            {
                return colSpan;
            }

            set
            {
                colSpan = value;
            }
        }

        public int RowSpan
        {
            get
            {
                return rowSpan;
            }

            set
            {
                rowSpan = value;
            }
        }

        /// <summary>
        /// Read-only in public; the width is assigned internally through SetWidth, and
        /// UpdateRectangle uses it for the right edge.
        /// </summary>
        public double Width
        {
            get
            {
                return width;
            }
        }

        internal void SetWidth(double value)
        {
            width = value;
        }

        internal double GetRemainingHeight()
        {
            return remainingHeight;
        }

        internal void SetRemainingHeight(double value)
        {
            remainingHeight = value;
        }

        internal bool HasContinuation()
        {
            return continuation;
        }

        internal void SetContinuation(bool value)
        {
            continuation = value;
        }

        internal bool GetRepeatedRow()
        {
            return repeatedRow;
        }

        internal void SetRepeatedRow(bool value)
        {
            repeatedRow = value;
        }

        internal bool GetSuppressLeft()
        {
            return suppressLeft;
        }

        internal void SetSuppressLeft(bool value)
        {
            suppressLeft = value;
        }

        internal bool GetSuppressRight()
        {
            return suppressRight;
        }

        internal void SetSuppressRight(bool value)
        {
            suppressRight = value;
        }

        internal bool IsMerged()
        {
            return merged;
        }

        internal void SetMerged(bool value)
        {
            merged = value;
        }

        /// <summary>
        /// Runs the factory without keeping its output, only to measure. The cell continues when
        /// byag reports false and fewer paragraphs were consumed than exist; for example 2 consumed
        /// of 5 means it continues. The method stores the continuation flag, remaining height,
        /// overflow and consumed count, and returns the continuation flag.
        /// </summary>
        internal bool LayoutContent(Table table, Page page, double remainingHeightInPage, double tableRowHeight, bool onlyDraw)
        {
            // Throwaway list: operators produced during measuring are never returned.
            List<Operator> operators = new List<Operator>();
            ParagraphFactory factory = new ParagraphFactory(page, Paragraphs, operators, GetRectangle().Width, GetRectangle().Height, Margin, GetRectangle().LLX, tableRowHeight, IsWordWrapped, true, onlyDraw, table.hjlc(), Alignment, GetAlignmentSet(), VerticalAlignment, remainingHeightInPage, table);
            bool result = !factory.byag() && factory.bxzd() < Paragraphs.Count;
            SetContinuation(result);
            SetRemainingHeight(GetRectangle().URY - factory.bxyz());
            SetOverflow(factory.bxzb());
            SetConsumedParagraphs(factory.bxzd());
            return HasContinuation();
        }

        /// <summary>
        /// Merges the given state into each TextFragment paragraph's own state; tables, images and
        /// other paragraph kinds are left unchanged.
        /// </summary>
        internal void ApplyTextState(Text.TextState textState)
        {
            foreach (BaseParagraph paragraph in Paragraphs)
            {
                if (paragraph is Text.TextFragment)
                {
                    Text.TextFragment obj = paragraph as Text.TextFragment;
                    obj.TextState.ApplyChangesFrom(textState);
                }
            }
        }

        /// <summary>
        /// Draws a modified copy of Border so the cell's own BorderInfo is never changed. It hides
        /// edges for continuation and for suppressed sides, and with IsNoBorder nothing is drawn.
        /// </summary>
        private void DrawBorder(List<Operator> oplist, Table table)
        {
            if (IsNoBorder)
            {
                return;
            }
            BorderInfo border = Border;
            Rectangle rectangle = GetRectangle();
            if (border != null)
            {
                BorderInfo borderInfo = border.Clone() as BorderInfo;
                border = borderInfo;
                // Set by an earlier call on this same cell, so a continued cell loses its top
                // border on the next render.
                if (hideTopBorder)
                {
                    border.Top = null;
                }
                // Without repeating header rows, the bottom line of a split cell is omitted and
                // the top line is hidden on the next call.
                if (HasContinuation() && table.RepeatingRowsCount == 0)
                {
                    hideTopBorder = HasContinuation();
                    border.Bottom = null;
                }
                // Dropping the right line widens the rectangle by its width, so the neighbouring
                // area is covered instead of leaving a gap; for example a line width of 1.5 moves
                // URX right by 1.5.
                if (GetSuppressRight() && border.Right != null)
                {
                    // Cloned before editing so the stored rectangle returned by GetRectangle stays
                    // unchanged.
                    rectangle = rectangle.Clone() as Rectangle;
                    rectangle.URX += border.Right.LineWidth;
                    border.Right = null;
                }
                if (GetSuppressLeft() && border.Left != null)
                {
                    rectangle = rectangle.Clone() as Rectangle;
                    rectangle.LLX -= border.Left.LineWidth;
                    border.Left = null;
                }
            }
            // The top point uses the stored URY, which the suppression branches never change. When
            // Border is null, null is passed through unchanged.
            Table.hjlx(border, new Point(rectangle.LLX, GetRectangle().URY), new Point(rectangle.URX, rectangle.LLY), oplist, BorderCornerStyle.None);
        }

        /// <summary>
        /// Fills the rectangle only when a background colour is set. The fill is widened by the
        /// width of any suppressed side border; with a suppressed left line of width 2 it starts 2
        /// units further left and is 2 units wider. The height passed is LLY minus URY.
        /// </summary>
        internal void DrawBackground(List<Operator> oplist, double x)
        {
            if (!(BackgroundColor == Color.Empty))
            {
                double num = 0.0;
                double num2 = 0.0;
                if (Border != null)
                {
                    if (GetSuppressRight() && Border.Right != null)
                    {
                        num = Border.Right.LineWidth;
                    }
                    if (GetSuppressLeft() && Border.Left != null)
                    {
                        num2 = Border.Left.LineWidth;
                    }
                }
                Table.hjlz(new Point(GetRectangle().LLX - (float)num2, GetRectangle().URY), GetRectangle().URX - GetRectangle().LLX + (float)num + (float)num2, GetRectangle().LLY - GetRectangle().URY, BackgroundColor, oplist, roundedCorners, x);
            }
        }

        /// <summary>
        /// Emits the background image first, then the laid-out paragraphs, then the border, so the
        /// border operators come after the content in the returned list. With draw false the
        /// factory runs in its only-draw-off mode and no paragraphs are removed.
        /// </summary>
        internal List<Operator> RenderContent(Table table, Page page, double remainingHeightInPage, bool draw)
        {
            List<Operator> list = new List<Operator>();
            if (BackgroundImage != null)
            {
                Stream stream;
                // Without an in-memory stream the image file is opened here, and this method owns
                // that stream.
                if (BackgroundImage.ImageStream == null)
                {
                    stream = System.IO.File.OpenRead(Image.hgxg(BackgroundImage.File));
                }
                else
                {
                    Stream imageStream = BackgroundImage.ImageStream;
                    stream = imageStream;
                }
                Stream encodedImageStream = stream;
                PageImage imageInfo = new PageImage();
                imageInfo.djnw(encodedImageStream);
                try
                {
                    List<Operator> collection = page.hima(imageInfo, GetRectangle(), null, new CompositingParameters(BlendMode.Normal), true);
                    list.AddRange(collection);
                }
                finally
                {
                    // Only a stream opened above is disposed; a caller-supplied ImageStream stays
                    // open for reuse.
                    if (stream != BackgroundImage.ImageStream)
                    {
                        stream.Dispose();
                    }
                }
            }
            double num = 0.0;
            // The offset moves content down inside the page space. With remainingHeightInPage 100
            // and a stored remaining height of 40, Center gives (100-40)/2 = 30 and Bottom gives
            // 60. A stored height of 0 means no offset.
            if (VerticalAlignment == VerticalAlignment.Center && remainingHeightInPage > GetRemainingHeight() && GetRemainingHeight() != 0.0)
            {
                num = (remainingHeightInPage - GetRemainingHeight()) / 2.0;
            }
            if (VerticalAlignment == VerticalAlignment.Bottom && remainingHeightInPage > GetRemainingHeight() && GetRemainingHeight() != 0.0)
            {
                num = remainingHeightInPage - GetRemainingHeight();
            }
            // Top is passed because any centring or bottom offset is already applied to the start
            // position below.
            VerticalAlignment alignment = VerticalAlignment.Top;
            double height = GetRemainingHeight();
            // Cells spanning several rows lay out in their whole rectangle height with their own
            // alignment and no manual offset.
            if (RowSpan != 1)
            {
                height = GetRectangle().Height;
                alignment = VerticalAlignment;
                num = 0.0;
            }
            ParagraphFactory factory = new ParagraphFactory(page, Paragraphs, list, GetRectangle().Width, height, Margin, GetRectangle().LLX, GetRectangle().URY - num, IsWordWrapped, false, !draw, table.hjlc(), Alignment, GetAlignmentSet(), alignment, GetRectangle().LLY, table);
            bool result = factory.byag();
            SetConsumedParagraphs(factory.bxzd());
            // Dropping consumed paragraphs makes the next render on a following page start with
            // the rest; the count check keeps RemoveRange within bounds.
            if (result && draw && Paragraphs.Count >= factory.bxzd())
            {
                Paragraphs.RemoveRange(0, factory.bxzd());
            }
            // Border is drawn last, after the consumed paragraphs are removed, so DrawBorder sees
            // the continuation flag set by LayoutContent.
            DrawBorder(list, table);
            return list;
        }

        /// <summary>
        /// Returns the first Table among the paragraphs, or null when the cell has no paragraphs or
        /// none is a Table.
        /// </summary>
        internal Table GetNestedTable()
        {
            if (Paragraphs.Count == 0)
            {
                return null;
            }
            foreach (BaseParagraph paragraph in Paragraphs)
            {
                if (paragraph is Table)
                {
                    return paragraph as Table;
                }
            }
            return null;
        }

        /// <summary>
        /// The rectangle, remaining height, continuation, overflow, consumed count and corner flags
        /// are not copied. The copy shares defaultCellTextState and BackgroundImage with this cell,
        /// while Margin, Border and paragraphs are cloned.
        /// </summary>
        public object Clone()
        {
            Cell cell = new Cell();
            cell.IsNoBorder = IsNoBorder;
            cell.RowSpan = RowSpan;
            cell.ColSpan = ColSpan;
            cell.SetWidth(Width);
            cell.SetRepeatedRow(GetRepeatedRow());
            cell.SetMerged(IsMerged());
            cell.VerticalAlignment = VerticalAlignment;
            cell.IsWordWrapped = IsWordWrapped;
            cell.IsOverrideByFragment = IsOverrideByFragment;
            cell.defaultCellTextState = defaultCellTextState;
            // Assigning Alignment sets the explicit flag on the copy, so the next line must
            // restore the source's flag after it.
            cell.Alignment = Alignment;
            cell.SetAlignmentSet(GetAlignmentSet());
            cell.BackgroundImage = BackgroundImage;
            cell.BackgroundColor = BackgroundColor;
            cell.SetSuppressLeft(GetSuppressLeft());
            cell.SetSuppressRight(GetSuppressRight());
            if (Margin != null)
            {
                cell.Margin = Margin.Clone() as MarginInfo;
            }
            if (Border != null)
            {
                cell.Border = Border.Clone() as BorderInfo;
            }
            for (int i = 0; i < Paragraphs.Count; i++)
            {
                // Text fragments are cloned with CloneWithSegments; every other paragraph uses its
                // own Clone.
                if (Paragraphs[i] is Text.TextFragment)
                {
                    cell.Paragraphs.Add((Paragraphs[i] as Text.TextFragment).CloneWithSegments() as BaseParagraph);
                }
                else
                {
                    cell.Paragraphs.Add(Paragraphs[i].Clone() as BaseParagraph);
                }
            }
            return cell;
        }

        /// <summary>
        /// Adds a corner flag for each table corner this cell occupies. In a 1x1 table the single
        /// cell gets all four flags; in a 3x4 table, the cell at row 2 and column 0 gets only
        /// LowerLeft.
        /// </summary>
        internal void MarkRoundedCorners(int rowIndex, int rowsCount, int colIndex, int columnsCount)
        {
            if (rowIndex == 0 && colIndex == 0)
            {
                roundedCorners |= nex.UpperLeft;
            }
            if (rowIndex == 0 && colIndex == columnsCount - 1)
            {
                roundedCorners |= nex.UpperRight;
            }
            if (rowIndex == rowsCount - 1 && colIndex == columnsCount - 1)
            {
                roundedCorners |= nex.LowerRight;
            }
            if (rowIndex == rowsCount - 1 && colIndex == 0)
            {
                roundedCorners |= nex.LowerLeft;
            }
        }

        /// <summary>
        /// Builds the rectangle from the offsets. The left edge moves right by the left border
        /// value and left by the widths of spanned cells. The top edge moves up by the heights of
        /// spanned rows and down by the top border value. The right edge is xOffset plus Width
        /// minus the right border value, and the bottom edge lies minRowHeight below the top
        /// offset.
        /// </summary>
        internal void UpdateRectangle(double xOffset, double yOffset, Row row, Table table, int cellInd, double minRowHeight)
        {
            int i;
            int j;
            // IndexOf returns -1 when the row is not in the table, which the corner and span logic
            // below would then use as an index.
            int index = table.Rows.IndexOf(row);
            if (table.CornerStyle == BorderCornerStyle.Round)
            {
                MarkRoundedCorners(index, table.Rows.Count, cellInd, row.Cells.Count);
            }
            double num = 0.0;
            double num2 = 0.0;
            double num3 = 0.0;
            if (Border != null)
            {
                num = Table.hjlu(Border.Left);
                num2 = Table.hjlu(Border.Right);
                num3 = Table.hjlu(Border.Top);
            }
            double num4 = 0.0;
            double num5 = 0.0;
            if (RowSpan > 1 && IsMerged())
            {
                // For a merged cell with RowSpan 3 at row 5 this adds hjbz of rows 4 and 3. Row 0
                // is skipped only when the table has exactly one repeating row.
                for (i = index - 1; i > index - RowSpan; i--)
                {
                    if (i >= 0 && (i >= table.RepeatingRowsCount || table.RepeatingRowsCount >= 2))
                    {
                        num4 += table.Rows[i].hjbz();
                    }
                }
            }
            if (ColSpan > 1 && IsMerged())
            {
                // For ColSpan 3 at cell index 4 this adds the widths of cells 3 and 2 of the same
                // row, extending the left edge over them.
                for (j = cellInd - 1; j > cellInd - ColSpan; j--)
                {
                    if (j >= 0)
                    {
                        num5 += table.Rows[index].Cells[j].Width;
                    }
                }
            }
            SetRectangle(new Rectangle(xOffset + num - num5, yOffset + num4 - num3, xOffset + Width - num2, yOffset - num3 - minRowHeight, true));
        }

        /// <summary>
        /// Writes a cell element whose attributes appear only when they differ from the constructor
        /// defaults. Border and margin follow as child elements, then the background image, the
        /// default text state when it was ever created, and each paragraph in order.
        /// </summary>
        internal void WriteXml(XmlTextWriter writer)
        {
            writer.WriteStartElement(ResourceStrings.ezih(936881102));
            if (IsNoBorder)
            {
                writer.WriteAttributeString(ResourceStrings.ezih(937205632), IsNoBorder.ToString());
            }
            if (BackgroundColor != Color.Empty)
            {
                writer.WriteAttributeString(ResourceStrings.ezih(936634747), BackgroundColor.ToString());
            }
            if (Alignment != HorizontalAlignment.Left)
            {
                writer.WriteAttributeString(ResourceStrings.ezih(937205655), Alignment.ToString());
            }
            if (VerticalAlignment != VerticalAlignment.Center)
            {
                writer.WriteAttributeString(ResourceStrings.ezih(937205166), VerticalAlignment.ToString());
            }
            if (!IsWordWrapped)
            {
                writer.WriteAttributeString(ResourceStrings.ezih(937205671), IsWordWrapped.ToString());
            }
            if (ColSpan != 1)
            {
                writer.WriteAttributeString(ResourceStrings.ezih(937205579), ColSpan.ToString());
            }
            if (RowSpan != 1)
            {
                int num = RowSpan;
                writer.WriteAttributeString(ResourceStrings.ezih(937205573), num.ToString());
            }
            if (Border != null)
            {
                writer.WriteStartElement(ResourceStrings.ezih(936656530));
                Border.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (Margin != null)
            {
                writer.WriteStartElement(ResourceStrings.ezih(937205057));
                Margin.WriteNonZeroAttributes(writer);
                writer.WriteEndElement();
            }
            if (BackgroundImage != null)
            {
                // Sets the image's element name before it serialises itself.
                BackgroundImage.hgxf(ResourceStrings.ezih(937205591));
                ((Base)BackgroundImage).gag((XmlWriter)writer);
            }
            if (defaultCellTextState != null)
            {
                DefaultCellTextState.WriteXml(writer, ResourceStrings.ezih(937205625));
            }
            foreach (BaseParagraph paragraph in Paragraphs)
            {
                ((Base)paragraph).gag((XmlWriter)writer);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the attributes first; missing ones keep their current values. Child elements are
        /// then consumed until the cell's end element or the other accepted end name. An element
        /// name that ParagraphFactory cannot map returns immediately, leaving the rest unread.
        /// </summary>
        internal void ReadXml(XmlReader reader)
        {
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                string name = reader.Name;
                if (name == ResourceStrings.ezih(937205632))
                {
                    IsNoBorder = Convert.ToBoolean(reader.Value);
                }
                else if (name == ResourceStrings.ezih(936634747))
                {
                    BackgroundColor = Color.Parse(reader.Value);
                }
                else if (name == ResourceStrings.ezih(937205573))
                {
                    RowSpan = Convert.ToInt32(reader.Value);
                }
                else if (name == ResourceStrings.ezih(937205655))
                {
                    // Going through the Alignment setter marks the alignment as explicit whenever
                    // the attribute is present.
                    Alignment = (HorizontalAlignment)Enum.Parse(Alignment.GetType(), reader.Value);
                }
                else if (name == ResourceStrings.ezih(937205166))
                {
                    VerticalAlignment = (VerticalAlignment)Enum.Parse(VerticalAlignment.GetType(), reader.Value);
                }
                else if (name == ResourceStrings.ezih(937205671))
                {
                    IsWordWrapped = Convert.ToBoolean(reader.Value);
                }
                else if (name == ResourceStrings.ezih(937205579))
                {
                    ColSpan = Convert.ToInt32(reader.Value);
                }
            }
            // When a child reader has already moved onto the next node, the flag skips the next
            // Read so that node is processed instead of skipped.
            bool flag = false;
            while (flag || reader.Read())
            {
                flag = false;
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            string name = reader.Name;
                            if (name == ResourceStrings.ezih(937205591))
                            {
                                BackgroundImage = new Image();
                                ((Base)BackgroundImage).g063c((XmlReader)reader);
                                flag = true;
                            }
                            else if (name == ResourceStrings.ezih(936656530))
                            {
                                Border = new BorderInfo();
                                Border.ReadXml(reader);
                                flag = true;
                            }
                            else if (name == ResourceStrings.ezih(937205625))
                            {
                                DefaultCellTextState = new Text.TextState();
                                DefaultCellTextState.ReadXml(reader);
                                flag = true;
                            }
                            else if (name == ResourceStrings.ezih(937205057))
                            {
                                Margin = new MarginInfo();
                                Margin.ReadXmlAttributes(reader);
                            }
                            else
                            {
                                BaseParagraph baseParagraph = ParagraphFactory.bxzl(reader.Name);
                                if (baseParagraph == null)
                                {
                                    return;
                                }
                                ((Base)baseParagraph).g063c((XmlReader)reader);
                                // An image paragraph that stops on an end element leaves that node
                                // for the loop to examine without reading further.
                                if (reader.NodeType == XmlNodeType.EndElement && baseParagraph is Image)
                                {
                                    flag = true;
                                }
                                Paragraphs.Add(baseParagraph);
                            }
                            break;
                        }
                    // Other end elements, such as those of nested children, are passed over and
                    // reading continues.
                    case XmlNodeType.EndElement:
                        if (reader.Name == ResourceStrings.ezih(936881102) || reader.Name == ResourceStrings.ezih(936880688))
                        {
                            return;
                        }
                        break;
                }
            }
        }
    }
}

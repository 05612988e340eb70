/*
 * Lays out a box of child paragraphs as one or more side-by-side columns, either at the current
 * flow position or at fixed Left/Top coordinates, and serializes the box to and from XML. Layout
 * works out the origin, draws the background, and passes each column to LayoutColumns, which runs
 * a ParagraphLayout2 per column against the shared Paragraphs collection. When a column after the
 * first reports a nonzero footer height, Layout restores snapshots of the content and the page
 * footer, lays everything out again, and may call RelayoutForFooter, which shrinks the footer
 * allowance in steps of 10. Width, Height and ColumnInfo share state, so the order of setter calls
 * changes the column setup.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using DraneZo.Operators;

namespace DraneZo
{
    /// <summary>
    ///     <c>FloatingBox</c> is used to set a paragraph to latest layout mode. Note: floating box may be empty or just
    ///     contain single floating box object.
    /// </summary>
    public class FloatingBox : BaseParagraph
    {
        private double heightValue;

        /// <summary>
        /// Set only by the Height setter. When true, Layout starts the box height at heightValue
        /// and LayoutColumns uses top - heightValue as the lower limit instead of rightShift.
        /// </summary>
        private bool isHeightSet;

        /// <summary>
        /// Set only by the Width setter. When false and no column widths exist, Layout fills
        /// ColumnWidths with the available width.
        /// </summary>
        private bool isWidthSet;

        /// <summary>
        /// Layout clones this per call and passes the clone as the inner margin of every column.
        /// </summary>
        private MarginInfo padding = new MarginInfo();

        /// <summary>
        /// LayoutColumns clears this once a column finishes, and Layout and RelayoutForFooter
        /// replace it with a snapshot before laying out again.
        /// </summary>
        private Paragraphs contentParagraphs = new Paragraphs();

        private double widthValue;

        private ColumnInfo columnInfo;

        private bool isNeedRepeating;

        private BorderInfo border;

        private Color backgroundColor;

        private Image backgroundImage;

        private ParagraphPositioningMode positioningMode;

        private double leftValue;

        private double topValue;

        /// <summary>
        ///     Initializes a new instance of the <see cref="FloatingBox" /> class. <see cref="FloatingBox" />
        /// </summary>
        /// <param name="width">The width of floating box</param>
        /// <param name="height">The height of floating box.</param>
        public FloatingBox(float width, float height)
        {
            // ColumnInfo must exist before Width is assigned, because the Width setter writes into
            // it and would fail on null.
            IsNeedRepeating = true;
            ColumnInfo = new ColumnInfo();
            Width = width;
            Height = height;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="FloatingBox" /> class. <see cref="FloatingBox" />
        /// </summary>
        public FloatingBox()
        {
            // Width stays unset here, so Layout later derives a single column width from the width
            // available on the page.
            IsNeedRepeating = true;
            ColumnInfo = new ColumnInfo();
        }

        /// <summary>
        ///     Gets or sets the column information.
        /// </summary>
        /// <value>The column information.</value>
        public ColumnInfo ColumnInfo
        {
            get => columnInfo;
            set => columnInfo = value;
        }

        /// <summary>
        ///     Gets or sets <c>FloatingBox</c> width. <see cref="FloatingBox" />
        /// </summary>
        /// <value>
        ///     The width.
        /// </value>
        public double Width
        {
            get => widthValue;
            set
            {
                // Assigning a width always collapses the box to one column of that width. For
                // example, Width = 200 sets ColumnCount to 1 and ColumnWidths to "200", so a
                // multi-column ColumnInfo must be set after Width, not before.
                isWidthSet = true;
                ColumnInfo.ColumnCount = 1;
                ColumnInfo.ColumnWidths = value.ToString();
                widthValue = value;
            }
        }

        /// <summary>
        ///     Gets or sets <c>FloatingBox</c> height. <see cref="FloatingBox" />
        /// </summary>
        /// <value>
        ///     The height.
        /// </value>
        public double Height
        {
            get => heightValue;
            set
            {
                isHeightSet = true;
                heightValue = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether this floating box will be repeat on each page if it exceeds the page.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this floating box will be repeat on each page exceed the page; otherwise, <c>false</c>.
        /// </value>
        public bool IsNeedRepeating
        {
            get => isNeedRepeating;
            set => isNeedRepeating = value;
        }

        /// <summary>
        ///     Gets or sets the paragraphs.
        /// </summary>
        /// <value>The paragraphs.</value>
        public Paragraphs Paragraphs
        {
            get => contentParagraphs;
            set => contentParagraphs = value;
        }

        /// <summary>
        ///     Gets or sets the border.
        /// </summary>
        /// <value>The border.</value>
        public BorderInfo Border
        {
            get => border;
            set => border = value;
        }

        /// <summary>
        ///     Gets or sets the background color.
        /// </summary>
        /// <value>The background color.</value>
        public Color BackgroundColor
        {
            get => backgroundColor;
            set => backgroundColor = value;
        }

        /// <summary>
        ///     Gets or sets the background image.
        /// </summary>
        /// <value>The background image.</value>
        public Image BackgroundImage
        {
            get => backgroundImage;
            set => backgroundImage = value;
        }

        /// <summary>
        ///     Gets or sets the padding.
        /// </summary>
        /// <value>The padding.</value>
        public MarginInfo Padding
        {
            get => padding;
            set => padding = value;
        }

        /// <summary>
        ///     Positioning mode of page content. This setting triggers using of certain positioning algorithm - either custom
        ///     set coordinates or default position flow. Default value is FromTopToBottom.
        /// </summary>
        public ParagraphPositioningMode PositioningMode
        {
            get => positioningMode;
            set => positioningMode = value;
        }

        /// <summary>
        ///     Gets or sets the left position of the floating box.
        /// </summary>
        /// <value>The left.</value>
        public double Left
        {
            get => leftValue;
            set => leftValue = value;
        }

        /// <summary>
        ///     Gets or sets the top position of the floating box.
        /// </summary>
        /// <value>The top.</value>
        public double Top
        {
            get => topValue;
            set => topValue = value;
        }

        /// <summary>
        ///     Creates a new object identical to the current instance.
        /// </summary>
        /// <returns>As a copy of the Floating Box</returns>
        public override object Clone()
        {
            // The parameterless constructor supplies a fresh ColumnInfo, which the column values
            // below are copied into field by field.
            FloatingBox floatingBox = new FloatingBox();
            floatingBox.BackgroundColor = BackgroundColor;
            if (Border != null)
                floatingBox.Border = Border.Clone() as BorderInfo;
            floatingBox.IsNeedRepeating = IsNeedRepeating;
            floatingBox.Paragraphs = Paragraphs?.Clone() as Paragraphs;
            floatingBox.Padding = Padding?.Clone() as MarginInfo;
            floatingBox.BackgroundImage = BackgroundImage;
            floatingBox.PositioningMode = PositioningMode;
            floatingBox.Left = Left;
            floatingBox.Top = Top;
            // Writes the backing fields directly, because the Width setter would reset ColumnCount
            // and ColumnWidths on the copy.
            floatingBox.widthValue = widthValue;
            floatingBox.isWidthSet = isWidthSet;
            floatingBox.heightValue = heightValue;
            floatingBox.isHeightSet = isHeightSet;
            if (ColumnInfo == null)
                floatingBox.ColumnInfo = null;
            else
            {
                floatingBox.ColumnInfo.ColumnCount = ColumnInfo.ColumnCount;
                floatingBox.ColumnInfo.ColumnWidths = ColumnInfo.ColumnWidths;
                floatingBox.ColumnInfo.ColumnSpacing = ColumnInfo.ColumnSpacing;
            }
            return floatingBox;
        }

        /// <summary>
        /// Lays out Paragraphs column by column into operators. Column i starts at left + the
        /// widths of earlier columns + i * columnSpacing; with widths 100 and 150 and spacing 10,
        /// column 1 starts at left + 110. On return, boxHeight is the tallest column's extent below
        /// top, maxAdvance is the largest footer height seen, and isAllRows turns false only when
        /// the last column is unfinished and IsNeedRepeating is true. The result is true when any
        /// column after the first reports a footer height above zero.
        /// </summary>
        private bool LayoutColumns(double[] columnWidths, double columnSpacing, MarginInfo marginInfo, ref double boxWidth,
            ref double boxHeight, Page page, List<Operator> operators, double left, double top, double rightShift,
            ref bool isAllRows, ref double maxAdvance, bool isOneStep)
        {
            double num = 0;
            Table table;
            bool adv = false;
            for (int i = 0; i < ColumnInfo.ColumnCount; i++)
            {
                // boxWidth is overwritten per column, so after the loop it holds the width of the
                // last column processed.
                boxWidth = columnWidths[i];
                table = new Table();
                table.Top = Convert.ToSingle(Top);
                table.hkzt(-1);
                var paragraph = new ParagraphLayout2(
                    page,
                    Paragraphs,
                    operators,
                    boxWidth,
                    top - rightShift,
                    marginInfo,
                    left + num,
                    top,
                    true,
                    false,
                    true,
                    false,
                    HorizontalAlignment,
                    HorizontalAlignment != HorizontalAlignment.Left,
                    VerticalAlignment,
                    isHeightSet ? top - heightValue : rightShift,
                    table);

                // Seeds each column with the largest footer height found so far, so later columns
                // start from the earlier maximum.
                paragraph.SetFooterHeight(maxAdvance);
                var isFinished = paragraph.Layout();
                if (paragraph.GetFooterHeight() > maxAdvance)
                    maxAdvance = paragraph.GetFooterHeight();
                if (i >= 1 && paragraph.GetFooterHeight() > 0) adv = true;
                if (boxHeight < top - paragraph.GetEndY())
                    boxHeight = top - paragraph.GetEndY();
                if (!isFinished && IsNeedRepeating && i == ColumnInfo.ColumnCount - 1)
                    isAllRows = false;

                // Outside one-step mode, a finished column empties the content and ends the loop,
                // so no further columns are produced.
                if (isFinished && !isOneStep)
                {
                    contentParagraphs.Clear();
                    break;
                }

                num += columnWidths[i] + columnSpacing;
            }

            return adv;
        }

        /// <summary>
        /// Lays out the columns again, lowering the footer allowance by 10 per pass until the page
        /// footer holds at least footerCount paragraphs. For example, an advance of 45 is tried as
        /// 35, then 25, and so on. Each pass restores the content and the footer from the snapshots
        /// first. The final advance is then stored on the footer.
        /// </summary>
        private void RelayoutForFooter(Page page, Paragraphs paragraphs, Paragraphs footer, int footerCount, double[] columnWidths,
            double columnSpacing, ref double boxWidth, ref double boxHeight, double left, double top,
            MarginInfo marginInfo, double height, List<Operator> operators, double advance, bool oneStep)
        {
            operators.Clear();
            bool isAll = true;
            while (page.Footer.hifi().Count < footerCount)
            {
                operators.Clear();
                advance -= 10;
                // LayoutColumns updates maxAdvance by reference, so a copy is passed to keep the
                // stepwise reduction of advance intact.
                double spare = advance;
                contentParagraphs = paragraphs.Clone() as Paragraphs;
                page.Footer.hifj(footer == null ? new Paragraphs() : footer.Clone() as Paragraphs);
                LayoutColumns(columnWidths, columnSpacing, marginInfo, ref boxWidth, ref boxHeight, page, operators, left, top,
                     height, ref isAll, ref spare, oneStep);
            }

            page.Footer.hifb(advance);
            page.Footer.hiez(true);
        }

        /// <summary>
        /// Places the box and returns whether all content was laid out. left and top are the flow
        /// position on entry. In FromTopToBottom mode they are updated for the next paragraph on
        /// exit.
        /// </summary>
        internal bool Layout(ref double left, ref double top, double height, double width, MarginInfo marginInfo,
            Page page, double rightShift, List<Operator> operators, bool isOneStep)
        {
            var isAllProcessed = true;
            var boxWidth       = width - marginInfo.Left - marginInfo.Right;
            var boxHeight      = isHeightSet ? heightValue : 0.0;
            var internaMargin  = padding.Clone() as MarginInfo;
            double shift       = 0;
            double num, num2;
            // In flow modes, a nonzero Left or Top switches to page coordinates measured from the
            // top edge, and shift keeps the flow top so it can be restored afterwards. For
            // example, with a page height of 842, Top 100 and a top margin of 72, num2 = 842 - 100
            // - 72 = 670.
            if (PositioningMode != ParagraphPositioningMode.Absolute)
            {
                num  = left;
                num2 = top;
                if (Left != 0 || Top != 0)
                {
                    shift = num2;
                    num   = Left + marginInfo.Left;
                    num2  = page.Rect.Height - Top - marginInfo.Top;
                }
            }
            else
            {
                // Absolute mode always measures from the page top, even when Left and Top are
                // zero.
                num  = marginInfo.Left + Left;
                num2 = page.Rect.Height - Top - marginInfo.Top;
            }

            // The background is drawn with the stored width and a negated height from the origin,
            // before any content operators are added.
            Table.hlaf(new Point(num, num2), widthValue, -heightValue, BackgroundColor, operators, oem.oep, 0.0);
            if (BackgroundImage != null)
                Page.hjzk(BackgroundImage, widthValue, heightValue, num, num2, operators, page);
            if (!isWidthSet && ColumnInfo.ColumnWidths == null)
                ColumnInfo.ColumnWidths = boxWidth.ToString();
            // Column widths and spacing are both parsed from strings. Only the first parsed
            // spacing value is used.
            var columnSizes = Table.hlav(ColumnInfo.ColumnWidths, 1000.0, false);
            var columnSpacing = Table.hlav(ColumnInfo.ColumnSpacing, 1000.0, false)[0];
            Paragraphs paragraphs = null;
            Paragraphs footer = null;
            // Snapshots are taken only for multi-column boxes. The relayout branch below needs
            // them, and it can only run when a second column exists, so paragraphs is never null
            // there.
            if (ColumnInfo.ColumnCount > 1)
            {
                paragraphs = contentParagraphs.Clone() as Paragraphs;
                if (page.Footer != null)
                    footer = page.Footer.hifi().Clone() as Paragraphs;
            }

            // Column output goes to a separate list so a first pass can be thrown away before
            // anything reaches operators.
            var operators2 = new List<Operator>();
            double num3 = 0;
            // num3 collects the largest footer height from the first pass and becomes the starting
            // footer allowance for the second pass.
            if (LayoutColumns(columnSizes, columnSpacing, internaMargin, ref boxWidth, ref boxHeight, page, operators2, num,
                    num2,
                    rightShift, ref isAllProcessed, ref num3, isOneStep))
            {
                operators2.Clear();
                contentParagraphs = paragraphs.Clone() as Paragraphs;
                // Records the footer as the first pass left it, so the second pass can be checked
                // for dropping footer paragraphs.
                var paragraphs2 = page.Footer.hifi().Clone() as Paragraphs;
                page.Footer.hifj(footer == null ? new Paragraphs() : footer.Clone() as Paragraphs);
                LayoutColumns(columnSizes, columnSpacing, internaMargin, ref boxWidth, ref boxHeight, page, operators2, num,
                        num2, rightShift,
                        ref isAllProcessed, ref num3, isOneStep);
                // If the second pass keeps fewer footer paragraphs than the first,
                // RelayoutForFooter keeps shrinking the allowance until all of them fit.
                if (page.Footer.hifi().Count < paragraphs2.Count)
                    RelayoutForFooter(page, paragraphs, footer, paragraphs2.Count, columnSizes, columnSpacing, ref boxWidth,
                         ref boxHeight, num, num2, internaMargin, rightShift, operators2, num3, isOneStep);
            }

            operators.AddRange(operators2);
            // The border and the recorded area span from the origin to num + boxWidth and num2 -
            // boxHeight.
            Table.hlad(Border, new Point(num, num2), new Point(num + boxWidth, num2 - boxHeight), operators,
                BorderCornerStyle.None);
            hewi(page, new Rectangle(num, num2, num + boxWidth, num2 - boxHeight, true));
            num2 -= boxHeight;
            // Clearing Top means a later Layout call no longer computes the position from the page
            // top because of Top, although a nonzero Left still does.
            if (!isOneStep)
                Top = 0.0;
            if (PositioningMode == ParagraphPositioningMode.FromTopToBottom)
            {
                // A box placed by coordinates returns the flow to where it was before the box, so
                // following paragraphs are not moved below it.
                if (shift != 0.0)
                    num2 = shift;
                left = num;
                top  = num2;
            }

            return isAllProcessed;
        }

        /// <summary>
        /// Writes attributes only when they differ from the defaults: zero positions and sizes are
        /// skipped, and IsNeedRepeating is written only when false. Base content comes next, then
        /// the optional border element, then each child paragraph.
        /// </summary>
        internal override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteStartElement(MessageLookup.GetString(1581036341));
            if (BackgroundColor != null) writer.WriteAttributeString(MessageLookup.GetString(1580218882), BackgroundColor.ToString());

            if (Left != 0.0) writer.WriteAttributeString(MessageLookup.GetString(1581166661), Left.ToString());

            if (Top != 0.0) writer.WriteAttributeString(MessageLookup.GetString(1581218582), Top.ToString());

            if (Width != 0.0) writer.WriteAttributeString(MessageLookup.GetString(1580725513), Width.ToString());

            if (Height != 0.0) writer.WriteAttributeString(MessageLookup.GetString(1580722793), Height.ToString());

            if (!IsNeedRepeating) writer.WriteAttributeString(MessageLookup.GetString(1581036487), IsNeedRepeating.ToString());

            base.WriteXml(writer);
            if (Border != null)
            {
                writer.WriteStartElement(MessageLookup.GetString(1580723166));
                Border.hext(writer);
                writer.WriteEndElement();
            }

            foreach (BaseParagraph paragraph in Paragraphs) paragraph.WriteXml(writer);

            writer.WriteEndElement();
        }

        internal override void ReadXml(XmlReader reader)
        {
            // Unrecognized attributes are handed to the base class while the reader sits on that
            // attribute. A Width attribute goes through the setter, which resets the columns to
            // one.
            int attributeCount = reader.AttributeCount;
            for (int i = 0; i < attributeCount; i++)
            {
                reader.MoveToAttribute(i);
                string name = reader.Name;
                if (name == MessageLookup.GetString(1580218882))
                    BackgroundColor = Color.Parse(reader.Value);
                else if (name == MessageLookup.GetString(1581166661))
                    Left = Convert.ToDouble(reader.Value);
                else if (name == MessageLookup.GetString(1581218582))
                    Top = Convert.ToDouble(reader.Value);
                else if (name == MessageLookup.GetString(1580725513))
                    Width = Convert.ToDouble(reader.Value);
                else if (name == MessageLookup.GetString(1580722793))
                    Height = Convert.ToDouble(reader.Value);
                else if (name == MessageLookup.GetString(1581036487))
                    IsNeedRepeating = Convert.ToBoolean(reader.Value);
                else
                    base.ReadXml(reader);
            }

            bool flag = false;
            // flag means the reader already sits on the next node after a child read, so Read is
            // skipped once to avoid losing that node.
            while (flag || reader.Read())
            {
                flag = false;
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        string elementName = reader.Name;
                        if (elementName == MessageLookup.GetString(1580723166))
                        {
                            Border = new BorderInfo();
                            Border.hexu(reader);
                            flag = true;
                        }
                        else if (elementName == MessageLookup.GetString(1581166919))
                        {
                            base.ReadXml(reader);
                        }
                        else
                        {
                            if (reader.Name == MessageLookup.GetString(1580461630))
                                flag = true;
                            var item = ParagraphLayout2.CreateByTagName(reader.Name);
                            item.ReadXml(reader);
                            Paragraphs.Add(item);
                        }

                        break;
                    // The first end element seen at this level ends reading the box.
                    case XmlNodeType.EndElement:
                        return;
                }
            }
        }
    }
}

/*
 * Holds one table cell's content and style, places that content in a rectangle computed from the
 * owning table's geometry, and turns it into drawing operators for a page. SetWidths builds
 * Rectangle from the cell's position, border widths and any row or column span. IsOnNextPage then
 * lays the paragraphs out to record the content height, whether content overflows the page and how
 * many paragraphs were consumed. ParseForPage draws the background image, the paragraphs shifted
 * for vertical alignment, and finally the borders, reusing that stored state. ParseTaggedXml and
 * ReadTaggedXml write and read the same attribute and element names, and Clone copies settings and
 * paragraphs into a fresh cell.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace DraneZo
{
    public sealed class Cell : ICloneable
    {
        /// <summary>
        /// Created lazily by the DefaultCellTextState getter; ParseTaggedXml checks this field
        /// directly so that writing XML does not create an empty state.
        /// </summary>
        private Text.TextState defaultCellTextState;
        /// <summary>
        /// Set by ParseBorderObject once the cell has moved to a new page, so the next border
        /// drawing for this cell leaves out the top edge.
        /// </summary>
        private bool hideTopBorder;
        /// <summary>
        /// Corner bits are added by ParseRoundCornerBits and never cleared; ParseBackgroundColor
        /// passes them on to the background drawing.
        /// </summary>
        private FillMode3 borderCornerStyle;
        /// <summary>
        /// Left is the default, and ParseTaggedXml omits the Alignment attribute when the value is
        /// Left.
        /// </summary>
        private HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left;
        /// <summary>
        /// Becomes true whenever Alignment is assigned, so layout can tell an explicit alignment
        /// apart from the Left default.
        /// </summary>
        private bool hasAlignment;
        private bool isNoBorder;
        private MarginInfo margin;
        private BorderInfo border;
        private Color backgroundColor;
        private string backgroundImageFile;
        private Image backgroundImage;
        private bool isOverrideByFragment;
        private Paragraphs paragraphs;
        /// <summary>
        /// Index reached by the last layout pass; ParseForPage also uses it to drop paragraphs that
        /// have already been rendered.
        /// </summary>
        private int parsedRowIndex;
        private bool isForcedHeightLargerContent;
        private bool isWordWrapped;
        private Rectangle rectangle;
        private DraneZo.VerticalAlignment verticalAlignment;
        private int colSpan;
        private int rowSpan;
        private double width;
        private double height;
        private bool isOnNewPage;
        private bool isNoBorderWasSet;
        private bool isLeftCell;
        private bool isRightCell;
        private bool isSpanLayoutEnabled;
        public Cell(Rectangle rect) : this()
        {
            this.Rectangle = rect;
        }
        /// <summary>
        /// Defaults set here (empty color, Center vertical alignment, word wrap on, spans of 1) are
        /// the values ParseTaggedXml treats as defaults and leaves out of the XML.
        /// </summary>
        public Cell()
        {
            this.backgroundColor = Color.Empty;
            this.paragraphs = new Paragraphs();
            this.verticalAlignment = DraneZo.VerticalAlignment.Center;
            this.isWordWrapped = true;
            this.colSpan = 1;
            this.rowSpan = 1;
        }
        internal bool HasAlignment
        {
            get
            {
                return this.hasAlignment;
            }
            set
            {
                this.hasAlignment = value;
            }
        }

        /// <summary>
        /// Gets or sets flag which determines whether borders should be shown near to this cell
        /// </summary>
        public bool IsNoBorder
        {
            get
            {
                return this.isNoBorder;
            }
            set
            {
                this.isNoBorder = value;
            }
        }
        /// <summary>
        /// Gets or sets margins of the cell.
        /// </summary>
        public MarginInfo Margin
        {
            get
            {
                return this.margin;
            }
            set
            {
                this.margin = value;
            }
        }
        /// <summary>
        /// Gets or sets borders of the cell.
        /// </summary>
        public BorderInfo Border
        {
            get
            {
                return this.border;
            }
            set
            {
                this.border = value;
            }
        }
        /// <summary>
        /// Gets or sets cell background color.
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return this.backgroundColor;
            }
            set
            {
                this.backgroundColor = value;
            }
        }
        /// <summary>
        /// Path to image file to be placed as background of this cell. 
        /// </summary>
        [Obsolete("Property was expanded please use BackgroundImage")]
        public string BackgroundImageFile
        {
            get
            {
                return this.backgroundImageFile;
            }
            set
            {
                this.backgroundImageFile = value;
            }
        }
        public Image BackgroundImage
        {
            get
            {
                return this.backgroundImage;
            }
            set
            {
                this.backgroundImage = value;
            }
        }
        /// <summary>
        /// Horizontal alignment of the text in a cell.
        /// </summary>
        public HorizontalAlignment Alignment
        {
            get
            {
                return this.horizontalAlignment;
            }
            // Any assignment, including Left, marks the alignment as explicit through
            // HasAlignment.
            set
            {
                this.HasAlignment = true;
                this.horizontalAlignment = value;
            }
        }
        /// <summary>
        /// TextState object to represent text default format inside cell.
        /// </summary>
        public Text.TextState DefaultCellTextState
        {
            // Creates and keeps an empty TextState on first read, so the getter never returns null
            // after that read.
            get
            {
                if (this.defaultCellTextState == null)
                    this.defaultCellTextState = new Text.TextState();
                return this.defaultCellTextState;
            }
            set
            {
                this.defaultCellTextState = value;
            }
        }
        /// <summary>
        /// Set to true to override page table settings.
        /// </summary>
        public bool IsOverrideByFragment
        {
            get
            {
                return this.isOverrideByFragment;
            }
            set
            {
                this.isOverrideByFragment = value;
            }
        }
        /// <summary>
        /// Collection of paragraphs, which are placed inside this cell. 
        /// </summary>
        public Paragraphs Paragraphs
        {
            get
            {
                return this.paragraphs;
            }
            set
            {
                this.paragraphs = value;
            }
        }
        internal int ParsedRowIndex
        {
            get
            {
                return this.parsedRowIndex;
            }
        }
        private void SetParsedRowIndex(int value)
        {
            this.parsedRowIndex = value;
        }
        internal bool IsForcedHeightLargerContent
        {
            get
            {
                return this.isForcedHeightLargerContent;
            }
            set
            {
                this.isForcedHeightLargerContent = value;
            }
        }
        /// <summary>
        /// Flag that determines whether word wrapping will be applied to text inside this cell. 
        /// </summary>
        public bool IsWordWrapped
        {
            get
            {
                return this.isWordWrapped;
            }
            set
            {
                this.isWordWrapped = value;
            }
        }
        internal Rectangle Rectangle
        {
            get
            {
                return this.rectangle;
            }
            set
            {
                this.rectangle = value;
            }
        }
        /// <summary>
        /// Vertical alignment of the text in a cell.
        /// </summary>
        public DraneZo.VerticalAlignment VerticalAlignment
        {
            get
            {
                return this.verticalAlignment;
            }
            set
            {
                this.verticalAlignment = value;
            }
        }
        /// <summary>
        /// Desired number of columns in table that current cell will occupy. 
        /// </summary>
        public int ColSpan
        {
            get
            {
                return this.colSpan;
            }
            set
            {
                this.colSpan = value;
            }
        }
        /// <summary>
        /// Desired number of rows in table that current cell will occupy. 
        /// </summary>
        public int RowSpan
        {
            get
            {
                return this.rowSpan;
            }
            set
            {
                this.rowSpan = value;
            }
        }
        public double Width
        {
            get
            {
                return this.width;
            }
        }
        internal void SetWidth(double value)
        {
            this.width = value;
        }
        internal double Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }
        }
        internal bool IsOnNewPage
        {
            get
            {
                return this.isOnNewPage;
            }
            set
            {
                this.isOnNewPage = value;
            }
        }
        internal bool IsNoBorderWasSet
        {
            get
            {
                return this.isNoBorderWasSet;
            }
            set
            {
                this.isNoBorderWasSet = value;
            }
        }
        internal bool IsLeftCell
        {
            get
            {
                return this.isLeftCell;
            }
            set
            {
                this.isLeftCell = value;
            }
        }
        internal bool IsRigthCell
        {
            get
            {
                return this.isRightCell;
            }
            set
            {
                this.isRightCell = value;
            }
        }
        internal bool IsSpanLayoutEnabled
        {
            get
            {
                return this.isSpanLayoutEnabled;
            }
            set
            {
                this.isSpanLayoutEnabled = value;
            }
        }
        /// <summary>
        /// Lays the paragraphs out inside Rectangle, starting at startPageTop, only to measure
        /// them; the operators go into a local list that is thrown away. The results are stored on
        /// the cell: IsOnNewPage, Height, IsForcedHeightLargerContent and the parsed index.
        /// ParseForPage and ParseBorderObject read these values later.
        /// </summary>
        internal bool IsOnNextPage(Table tbl, Page pg, double startPageTop, double bottomMargin, bool setText)
        {
            var cellContentCommands = new List<Operator>();
            var paragraphDrawer = new BaseParagraphFactory(pg, this.Paragraphs, cellContentCommands,
                this.Rectangle.Width, this.Rectangle.Height, this.Margin,
                this.Rectangle.LowerLeftX, bottomMargin, this.IsWordWrapped, true, setText, tbl.GetIsContinuation(), this.Alignment,
                this.HasAlignment, this.VerticalAlignment, startPageTop, tbl);
            // Overflow counts only if the paragraphs do not fit and some are still unparsed. For
            // example, with 5 paragraphs and a last parsed index of 3, the result is true; with an
            // index of 5, it is false.
            bool result = !paragraphDrawer.IsFitForRectangle() && paragraphDrawer.GetLastParsedIndex() < Paragraphs.Count;
            this.IsOnNewPage = result;
            // Height is the distance from the rectangle's top down to where the layout stopped. A
            // top of 700 and a final text position of 640 give 60.
            this.Height = Rectangle.UpperRightY - paragraphDrawer.CurrentTextPosY();
            this.IsForcedHeightLargerContent = paragraphDrawer.GetIsForcedHeightLargerContent();
            this.SetParsedRowIndex(paragraphDrawer.GetLastParsedIndex());
            return this.IsOnNewPage;
        }
        /// <summary>
        /// Merges the given state into every TextFragment placed directly in this cell. Other
        /// paragraph kinds, such as nested tables, are skipped.
        /// </summary>
        internal void SetDefaultTextState(DraneZo.Text.TextState textState)
        {
            BaseParagraph paragraph = null;
            foreach (BaseParagraph paragraphItem in Paragraphs)
            {
                paragraph = paragraphItem;
                if (!(paragraph is Text.TextFragment))
                {
                    continue;
                }
                (paragraph as Text.TextFragment).TextState.ApplyChangesFrom(textState);
            }
        }
        /// <summary>
        /// Draws the four border lines into contents. It works on a cloned BorderInfo, so the sides
        /// nulled here for page breaks and outer cells do not change the cell's own Border.
        /// </summary>
        private void ParseBorderObject(List<Operator> contents, Table tbl)
        {
            if (IsNoBorder)
                return;

            BorderInfo border = Border;
            var rectangle = Rectangle;

            if (border != null)
            {
                var newBorder = border.Clone() as BorderInfo;
                border = newBorder;
                // The flag was set by an earlier call after a page break, so this continuation of
                // the cell gets no top line.
                if (hideTopBorder)
                {
                    border.Top = null;
                }
                // When the cell spills onto a new page and no header rows repeat, the bottom line
                // is left off. The top line is then hidden on the next draw.
                if (IsOnNewPage && tbl.RepeatingRowsCount == 0)
                {
                    hideTopBorder = IsOnNewPage;
                    border.Bottom = null;
                }
                // For the rightmost cell, the right side is not drawn as a separate line. Instead
                // the drawn rectangle is widened by its line width, on a cloned rectangle so the
                // stored one stays unchanged.
                if (IsRigthCell)
                {
                    rectangle = rectangle.Clone() as Rectangle;
                    if (border.Right != null)
                        rectangle.UpperRightX += border.Right.LineWidth;
                    border.Right = null;
                }
                // Mirror of the right-edge case: the leftmost cell extends its left edge outward
                // by the left line width and drops that side.
                if (IsLeftCell)
                {
                    rectangle = rectangle.Clone() as Rectangle;
                    if (border.Left != null)
                        rectangle.LowerLeftX -= border.Left.LineWidth;
                    border.Left = null;
                }
            }
            Table.DrawBorder(border, new Point(rectangle.LowerLeftX, Rectangle.UpperRightY), new Point(rectangle.UpperRightX, rectangle.LowerLeftY),
                contents, BorderCornerStyle.None);
        }
        /// <summary>
        /// Fills the cell with BackgroundColor; nothing is emitted when the color is Empty. For
        /// outer cells the fill is widened by the outer border width. For example, a right cell
        /// spanning x 100 to 200 with a right line of width 1 gets a fill width of 101.
        /// </summary>
        internal void ParseBackgroundColor(List<Operator> commands, double compression)
        {
            if (BackgroundColor != Color.Empty)
            {
                float rightBorderWidth = 0f;
                float leftBorderWidth = 0f;
                if (Border != null)
                {
                    if (IsRigthCell && Border.Right != null)
                        rightBorderWidth = Border.Right.LineWidth;
                    if (IsLeftCell && Border.Left != null)
                        leftBorderWidth = Border.Left.LineWidth;
                }
                // The start point is the top-left corner. The height argument is bottom minus top,
                // which is negative when the top Y is the larger value.
                Table.DrawBackground(new Point(Rectangle.LowerLeftX - leftBorderWidth, Rectangle.UpperRightY),
                    Rectangle.UpperRightX - Rectangle.LowerLeftX + rightBorderWidth + leftBorderWidth,
                    Rectangle.LowerLeftY - Rectangle.UpperRightY,
                    BackgroundColor, commands, borderCornerStyle, compression);
            }
        }

        /// <summary>
        /// Produces the operators for this cell on pg: the background image first, then the
        /// paragraphs, then the borders, in that drawing order. currentHeight is the height
        /// available for the row. isInRenderMode decides whether rendered paragraphs are removed
        /// afterwards.
        /// </summary>
        internal List<Operator> ParseForPage(Table tbl, Page pg, double currentHeight, bool isInRenderMode)
        {
            var result = new List<Operator>();
            if (BackgroundImage != null)
            {
                // A stream already held by the image is used as it is; otherwise the image file is
                // opened from its adjusted path.
                Stream img = BackgroundImage.ImageStream == null
                    ? File.OpenRead(Image.AdjustFilePath(BackgroundImage.File))
                    : BackgroundImage.ImageStream;

                var imageSource = new ImageSource3();
                imageSource.Load(img);

                try
                {
                    var imageCommands = pg.AddImage(imageSource, this.Rectangle, null,
                        new CompositingParameters(BlendMode.Normal), true, null, false, 0);

                    result.AddRange(imageCommands);
                }
                finally
                {
                    // Only a stream opened here is disposed; a stream owned by the image is left
                    // open for later use.
                    if (img != BackgroundImage.ImageStream)
                        img.Dispose();
                }
            }

            double positionCorrection = 0;

            // Centers content that is shorter than the row. With currentHeight 40 and Height 20,
            // the text starts 10 below the top. A Height of 0, meaning nothing has been measured,
            // gives no shift.
            if (VerticalAlignment == DraneZo.VerticalAlignment.Center && currentHeight > Height &&
                Height != 0)
            {
                //Cell height is greater than row-height, Center text
                positionCorrection = (currentHeight - Height) / 2;
            }

            // Bottom alignment pushes content down by the whole gap. With currentHeight 40 and
            // Height 20, the shift is 20.
            if (VerticalAlignment == DraneZo.VerticalAlignment.Bottom && currentHeight > Height &&
                Height != 0)
            {
                positionCorrection = currentHeight - Height;
            }

            // For single-row cells the alignment is already applied through positionCorrection, so
            // the layout itself is told Top to avoid shifting twice.
            var cellVerticalAlignment = DraneZo.VerticalAlignment.Top;
            var cellRectangleHeight = Height;

            // A cell spanning several rows ignores the row-based shift. It lays out in its full
            // rectangle height and lets the layout apply the cell's own vertical alignment.
            if (RowSpan != 1)
            {
                cellRectangleHeight = this.Rectangle.Height;
                cellVerticalAlignment = this.VerticalAlignment;
                positionCorrection = 0;
            }


            var paragraphDrawer = new BaseParagraphFactory(pg, this.Paragraphs, result, this.Rectangle.Width,
                cellRectangleHeight, this.Margin, this.Rectangle.LowerLeftX, (this.Rectangle.UpperRightY - positionCorrection),
                this.IsWordWrapped, false, !isInRenderMode, tbl.GetIsContinuation(), this.Alignment, this.HasAlignment,
                cellVerticalAlignment, this.Rectangle.LowerLeftY, tbl);
            bool isHeightChanged = paragraphDrawer.IsFitForRectangle();
            SetParsedRowIndex(paragraphDrawer.GetLastParsedIndex());

            // In render mode, paragraphs already written to this page are removed, so a
            // continuation on the next page starts with the rest. The count check keeps
            // RemoveRange within the list.
            if (isHeightChanged && isInRenderMode && Paragraphs.Count >= paragraphDrawer.GetLastParsedIndex())
                // remove wrote lines
                Paragraphs.RemoveRange(0, paragraphDrawer.GetLastParsedIndex());

            ParseBorderObject(result, tbl);
            return result;
        }
        /// <summary>
        /// Returns the first paragraph that is a Table, or null when the cell is empty or holds no
        /// table. Only direct paragraphs are searched.
        /// </summary>
        internal Table GetNestedTable()
        {
            BaseParagraph par = null;

            if (Paragraphs.Count == 0)
                return null;

            foreach (BaseParagraph paragraphItem in Paragraphs)
            {
                par = paragraphItem;
                if (!(par is Table))
                {
                    continue;
                }

                var nestTable = par as Table;
                return nestTable;
            }
            return null;
        }
        #region ICloneable Members
        /// <summary>
        /// Creates a copy of the cell.
        /// </summary>
        public object Clone()
        {
            // Only settings and paragraphs are copied. Layout results such as Rectangle, Height,
            // the parsed index, the page-break flags and the corner bits start fresh in the copy.
            var newCell = new Cell();
            newCell.IsNoBorder = IsNoBorder;
            newCell.RowSpan = RowSpan;
            newCell.ColSpan = ColSpan;
            newCell.SetWidth(Width);
            newCell.IsNoBorderWasSet = IsNoBorderWasSet;
            newCell.IsSpanLayoutEnabled = IsSpanLayoutEnabled;
            newCell.IsWordWrapped = IsWordWrapped;
            newCell.IsOverrideByFragment = IsOverrideByFragment;
            // The copy shares the same TextState instance rather than a copy of it.
            newCell.defaultCellTextState = this.defaultCellTextState;
            newCell.VerticalAlignment = VerticalAlignment;
            newCell.Alignment = Alignment;
            // This must follow the Alignment assignment, because that setter forces HasAlignment
            // to true. This line restores the original flag.
            newCell.HasAlignment = HasAlignment;
            // The image object is shared between the original and the copy.
            newCell.BackgroundImage = BackgroundImage;
            newCell.BackgroundColor = BackgroundColor;
            newCell.IsLeftCell = IsLeftCell;
            newCell.IsRigthCell = IsRigthCell;
            if (Margin != null) newCell.Margin = this.Margin.Clone() as MarginInfo;
            if (Border != null) newCell.Border = this.Border.Clone() as BorderInfo;
            // Text fragments are copied with their segments through CloneWithSegments; every other
            // paragraph uses its own Clone.
            for (int i = 0; i < Paragraphs.Count; i++)
            {
                if (Paragraphs[i] is Text.TextFragment)
                    newCell.Paragraphs.Add((Paragraphs[i] as Text.TextFragment).CloneWithSegments() as BaseParagraph);
                else
                    newCell.Paragraphs.Add(Paragraphs[i].Clone() as BaseParagraph);
            }
            return newCell;
        }
        #endregion

        /// <summary>
        /// Marks which table corners this cell occupies, so its background can be drawn rounded
        /// there. In a 1 by 1 table the single cell matches all four conditions and gets every
        /// corner bit.
        /// </summary>
        internal void ParseRoundCornerBits(int rowIndex, int rowCount, int cellIndex, int colCount)
        {
            // left top
            if (rowIndex == 0 && cellIndex == 0)
                borderCornerStyle |= FillMode3.RoundLeftTop;

            // right top
            if (rowIndex == 0 && cellIndex == colCount - 1)
                borderCornerStyle |= FillMode3.RoundRightTop;

            // right bottom
            if (rowIndex == rowCount - 1 && cellIndex == colCount - 1)
                borderCornerStyle |= FillMode3.RoundRightBottom;

            // left bottom
            if (rowIndex == rowCount - 1 && cellIndex == 0)
                borderCornerStyle |= FillMode3.RoundLeftBottom;
        }
        /// <summary>
        /// Computes Rectangle from the cell's top-left position, its Width, the row height and its
        /// border line widths. When span layout is enabled, it also extends the rectangle up and
        /// left over the rows and cells it spans. This must run before the layout methods, which
        /// all read Rectangle.
        /// </summary>
        internal void SetWidths(double calculatedCellLeft, double calculatedCellTop, Row row, Table table, int cellIndex, double rowHeight)
        {
            int i, j;

            var rowIndex = table.Rows.IndexOf(row);
            //Check if rectangle-border style is CornerRound and specifically cell-index is top-corner cell
            if (table.CornerStyle == BorderCornerStyle.Round)
                ParseRoundCornerBits(rowIndex, table.Rows.Count, cellIndex, row.Cells.Count);

            double borderOffsetValue, borderRightOffset, borderTopOffset;
            double heightOffset = 0, widthOffset = 0;

            borderOffsetValue = 0;
            borderRightOffset = 0;
            borderTopOffset = 0;

            if (Border != null)
            {
                borderOffsetValue = Table.GetScaledLineWidth(Border.Left);
                borderRightOffset = Table.GetScaledLineWidth(Border.Right);
                borderTopOffset = Table.GetScaledLineWidth(Border.Top);
            }

            // A span is measured backwards from the current row. For rowIndex 3 and RowSpan 3,
            // rows 2 and 1 are visited and their layout heights are added. Indices below 0 are
            // skipped.
            if (RowSpan > 1 && IsSpanLayoutEnabled)
            {
                for (i = rowIndex - 1; i > rowIndex - RowSpan; i--)
                {
                    if (i >= 0)
                    {
                        // Rows inside the repeating header are left out, except when two or more
                        // header rows repeat. With one repeating row, row 0 never adds height.
                        if (i >= table.RepeatingRowsCount || table.RepeatingRowsCount >= 2)
                        {
                            heightOffset += table.Rows[i].GetLayoutHeight();
                        }
                    }
                }
            }

            // Adds the widths of the ColSpan minus 1 cells to the left in the same row. For
            // cellIndex 4 and ColSpan 2, only cell 3 is added. That width moves the left edge
            // leftward.
            if (ColSpan > 1 && IsSpanLayoutEnabled)
            {
                for (j = cellIndex - 1; j > cellIndex - ColSpan; j--)
                {
                    if (j >= 0)
                    {
                        widthOffset += table.Rows[rowIndex].Cells[j].Width;
                    }
                }
            }
            // The left edge moves right by the left border width and left by the spanned width.
            // The top moves up by the spanned height and down by the top border. The right edge is
            // Width minus the right border from the original left. The bottom is the top border
            // plus rowHeight below the original top.
            var cellRectangle = new Rectangle(calculatedCellLeft + borderOffsetValue - widthOffset, calculatedCellTop + heightOffset - borderTopOffset,
                calculatedCellLeft + Width - borderRightOffset,
                calculatedCellTop - borderTopOffset - rowHeight, true);
            Rectangle = cellRectangle;
        }
        /// <summary>
        /// Writes a Cell element. Attributes are emitted only when they differ from the constructor
        /// defaults, so ReadTaggedXml, which starts from those defaults, rebuilds the same values.
        /// </summary>
        internal void ParseTaggedXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("Cell");

            if (IsNoBorder)
                writer.WriteAttributeString("NoBorder", IsNoBorder.ToString());

            if (BackgroundColor != Color.Empty)
                writer.WriteAttributeString("BackgroundColor", BackgroundColor.ToString());

            if (Alignment != HorizontalAlignment.Left)
                writer.WriteAttributeString("Alignment", Alignment.ToString());

            if (VerticalAlignment != DraneZo.VerticalAlignment.Center)
                writer.WriteAttributeString("VerticalAlignment", VerticalAlignment.ToString());

            if (!IsWordWrapped)
                writer.WriteAttributeString("WordWrapped", IsWordWrapped.ToString());

            if (ColSpan != 1)
                writer.WriteAttributeString("ColSpan", ColSpan.ToString());

            if (RowSpan != 1)
                writer.WriteAttributeString("RowSpan", RowSpan.ToString());

            if (Border != null)
            {
                writer.WriteStartElement("Border");
                Border.WriteXml(writer);
                writer.WriteEndElement();
            }

            if (Margin != null)
            {
                writer.WriteStartElement("Margin");
                Margin.WriteNonZeroAttributes(writer);
                writer.WriteEndElement();
            }

            if (BackgroundImage != null)
            {
                // The element name is set before writing, so ReadTaggedXml recognizes the
                // background by the Image element name.
                BackgroundImage.SetElementName("Image");
                BackgroundImage.WriteXmlContent(writer);
            }

            if (this.defaultCellTextState != null)
                this.DefaultCellTextState.WriteXml(writer, "DefaultCellTextState");


            foreach (BaseParagraph paragraph in Paragraphs)
                paragraph.WriteXmlContent(writer);

            writer.WriteEndElement();
        }
        /// <summary>
        /// Reads the Cell element's attributes first, then walks the child nodes until the closing
        /// Cell or RowHeight element. Known children set Border, Margin, the background image or
        /// the default text state. Any other element is read as a paragraph.
        /// </summary>
        internal void ReadTaggedXml(XmlReader reader)
        {
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                switch (reader.Name)
                {
                    case "NoBorder":
                        this.IsNoBorder = Convert.ToBoolean(reader.Value);
                        break;
                    case "BackgroundColor":
                        this.BackgroundColor = Color.Parse(reader.Value);
                        break;
                    case "Alignment":
                        // Assigning through the Alignment property also sets HasAlignment, so an
                        // alignment read from XML counts as explicit.
                        this.Alignment = (HorizontalAlignment)Enum.Parse(this.Alignment.GetType(), reader.Value);
                        break;
                    case "VerticalAlignment":
                        this.VerticalAlignment = (DraneZo.VerticalAlignment)Enum.Parse(this.VerticalAlignment.GetType(),
                            reader.Value);
                        break;
                    case "WordWrapped":
                        this.IsWordWrapped = Convert.ToBoolean(reader.Value);
                        break;
                    case "ColSpan":
                        this.ColSpan = Convert.ToInt32(reader.Value);
                        break;
                    case "RowSpan":
                        this.RowSpan = Convert.ToInt32(reader.Value);
                        break;
                }
            }

            // The nested readers for Image, Border and DefaultCellTextState leave the reader on
            // the node after their element. The flag skips the next Read so that node is not
            // missed.
            bool doNotReadNextXmlNode = false;
            while (doNotReadNextXmlNode || reader.Read())
            {
                doNotReadNextXmlNode = false;
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (reader.Name)
                        {
                            case "Image":
                                BackgroundImage = new Image();
                                this.BackgroundImage.ReadXmlContent(reader);
                                doNotReadNextXmlNode = true;
                                break;
                            case "Border":
                                Border = new BorderInfo();
                                this.Border.ReadXml(reader);
                                doNotReadNextXmlNode = true;
                                break;
                            case "DefaultCellTextState":
                                DefaultCellTextState = new Text.TextState();
                                this.DefaultCellTextState.ReadXml(reader);
                                doNotReadNextXmlNode = true;
                                break;
                            // Margin reads only attributes and leaves the reader on its element,
                            // so the loop's normal Read moves on.
                            case "Margin":
                                Margin = new MarginInfo();
                                this.Margin.ReadXmlAttributes(reader);
                                break;
                            default:
                                BaseParagraph paragraph = BaseParagraphFactory.GetParagraphByName(reader.Name);
                                // An element name that the factory does not know ends the whole
                                // cell read at that point.
                                if (paragraph == null)
                                    return;
                                paragraph.ReadXmlContent(reader);
                                // Only an Image paragraph that leaves the reader on an end element
                                // keeps that node for the next pass of the loop.
                                if (reader.NodeType == XmlNodeType.EndElement)
                                    if (paragraph is Image)
                                        doNotReadNextXmlNode = true;

                                this.Paragraphs.Add(paragraph);
                                break;
                        }
                        break;
                    case XmlNodeType.EndElement:
                        // A RowHeight end element also ends the cell read.
                        if (reader.Name == "Cell" || reader.Name == "RowHeight")
                            return;
                        break;
                }
            }
        }

    }
}

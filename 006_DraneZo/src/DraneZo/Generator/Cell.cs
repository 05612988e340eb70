/*
 * Stores one table cell: its paragraphs, its formatting (borders, padding, background, alignment,
 * spans, default text settings) and many layout values that other code writes and reads through
 * internal get/set pairs. The public constructors attach the cell to a Table or a Row and seed its
 * text settings and padding from them; a row's DefaultRowCellPadding takes priority over the
 * table's DefaultCellPadding. Reading DefaultCellTextInfo stamps the cell's column index and row
 * number into it, and assigning it pushes a copy into each Text paragraph. Clone copies the
 * settings without any paragraphs, while CompleteClone also copies the paragraphs by type.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;


namespace DraneZo.Generator
{
    /// <summary>
    /// Represents the cell, which contained in the Table object.
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class Cell : ICloneable, IStyle
    {
        private BorderInfo m_Border;
        /// <summary>
        /// The Border setter sets this to true even when the value is null, so setting IsNoBorder
        /// to true also marks the border as set.
        /// </summary>
        internal bool borderSet;
        internal bool isBorderSide;
        private bool m_IsNoBorder;
        private Color m_BackgroundColor;
        private string m_BackgroundImageFile;
        private ImageFileType m_BackgroundImageType = ImageFileType.Unknown;
        private CellBackgroundAlignment m_BackgroundAlignment = CellBackgroundAlignment.BottomLeft;
        private MarginInfo m_CellMargin = new MarginInfo();
        private MarginInfo cellMarginFromMainInfo = new MarginInfo();
        /// <summary>
        /// Both start at -1 until SetCellWidthFromMainInfo or SetCellHeightFromMainInfo stores a
        /// value; both clone methods copy them, -1 included.
        /// </summary>
        private float cellWidthFromMainInfo = -1;
        private float cellHeightFromMainInfo = -1;
        private int columnIndexFromMainInfo;
        internal int cellIndex;
        private int rowIndeFromMainInfo;
        /// <summary>
        /// Default of 100 percent, which the FitWidth getter overwrites whenever the table has a
        /// DefaultColumnWidth.
        /// </summary>
        private float m_FitWidth = 100f;
        private float cellWidthFromMap;
        private float cellHeightFromMap;
        private float cellTotalWidthFromMap;
        private Paragraphs paragraphs;
        private string id;
        private Table table;
        private Row row;
        private TextInfo defaultCellTextInfo;
        /// <summary>
        /// Starts at 1, and the ColumnsSpan setter keeps it at 1 or more.
        /// </summary>
        private int colspan = 1;
        internal float cellUsedWidth = -1;
        internal bool isCellWidthFromTable;
        internal bool isCellWidthGot;
        private VerticalTextRotationType m_VerticalTextRotationType;
        private VerticalAlignmentType verticalAlignment;
        internal bool isVerticalAlignmentSet;
        private bool isCellAddedAsMerged;
        private bool isCellForcedToAdd;
        internal float cellNeedWidth;
        /// <summary>
        /// Starts at 1, but the RowSpan setter does not check the value, unlike ColumnsSpan.
        /// </summary>
        private int rowSpan = 1;
        private AlignmentType alignment;
        internal bool isAlignmentSet;
        internal bool isTotalWidthMoreThenTableWidth;
        internal bool cellMerged;

        /// <summary>
        /// Leaves the table, the row and DefaultCellTextInfo unset; Clone and CompleteClone use it
        /// and then copy these values in themselves.
        /// </summary>
        internal Cell()
        {
            this.Paragraphs = new Paragraphs();
        }

        /// <summary>
        /// Initializes a new instance of the Cell class.
        /// </summary>
        /// <param name="table">The table that's contained this Cell.</param>
        public Cell(Table table)
        {
            // The table is attached before any of its defaults are read.
            this.SetTable(table);
            this.Paragraphs = new Paragraphs();

            // Text settings are copied only when the table has them; otherwise defaultCellTextInfo
            // stays null.
            if (table.DefaultCellTextInfo != null)
                this.DefaultCellTextInfo = table.DefaultCellTextInfo.Clone() as TextInfo;
            // Cloned so that editing the cell's padding later does not change the table's default
            // padding.
            this.Padding = table.DefaultCellPadding.Clone() as MarginInfo;
            if (this.GetRow() != null && this.GetRow().DefaultRowCellPadding != null)
            {
                this.Padding = this.GetRow().DefaultRowCellPadding.Clone() as MarginInfo;
            }
        }

        /// <summary>
        /// Initializes a new instance of the Cell class.
        /// </summary>
        /// <param name="row">The row that's contained this Cell.</param>
        public Cell(Row row)
        {
            // The row is attached first and the table is taken from the row, so the row must
            // already belong to a table; otherwise the call to GetTable().DefaultCellPadding below
            // fails. Unlike the Table constructor, the row's DefaultCellTextInfo is cloned without
            // a null check.
            this.SetRow(row);
            this.SetTable(row.GetTable());
            this.Paragraphs = new Paragraphs();

            this.DefaultCellTextInfo = row.DefaultCellTextInfo.Clone() as TextInfo;
            this.Padding = row.GetTable().DefaultCellPadding.Clone() as MarginInfo;
            // Row padding overrides table padding. For example, with table padding 2 and row
            // padding 5, the cell ends up with its own copy of the row's padding of 5.
            if (this.GetRow().DefaultRowCellPadding != null)
            {
                this.Padding = this.GetRow().DefaultRowCellPadding.Clone() as MarginInfo;
            }

            // This goes through the VerticalAlignment setter, so isVerticalAlignmentSet becomes
            // true even when the row holds the default value.
            this.VerticalAlignment = row.VerticalAlignment;
        }

        #region PublicProperties

        /// <summary>
        /// Gets or sets borders for this Cell object.
        /// </summary>
        public BorderInfo Border
        {
            get { return m_Border; }
            set
            {
                this.m_Border = value;
                borderSet = true;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this Cell has no borders.
        /// </summary>
        public bool IsNoBorder
        {
            get
            {
                return m_IsNoBorder;
            }
            // Setting true clears Border through its setter, which also raises borderSet. Setting
            // false does not bring back the earlier border.
            set
            {
                this.m_IsNoBorder = value;
                if (IsNoBorder)
                {
                    Border = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets background-color for this Cell object
        /// </summary>
        public Color BackgroundColor
        {
            get { return this.m_BackgroundColor; }
            set { this.m_BackgroundColor = value; }
        }

        /// <summary>
        /// Gets or sets background-image for this Cell object.
        /// </summary>
        public string BackgroundImageFile
        {
            get { return m_BackgroundImageFile; }
            set { m_BackgroundImageFile = value; }
        }

        /// <summary>
        /// The type of image to be used for the background image.
        /// </summary>
        public ImageFileType BackgroundImageType
        {
            get { return m_BackgroundImageType; }
            set { m_BackgroundImageType = value; }
        }

        /// <summary>
        /// Gets or sets background-image alignment.
        /// </summary>
        public CellBackgroundAlignment BackgroundAlignment
        {
            get { return m_BackgroundAlignment; }
            set { m_BackgroundAlignment = value; }
        }

        /// <summary>
        /// Gets or sets the padding between all borders and content of the cell.
        /// </summary>
        public MarginInfo Padding
        {
            get { return m_CellMargin; }
            set { m_CellMargin = value; }
        }

        internal MarginInfo GetCellMarginFromMainInfo()
        {
            return cellMarginFromMainInfo;
        }

        internal void SetCellMarginFromMainInfo(MarginInfo value)
        {
            cellMarginFromMainInfo = value;
        }

        internal float GetCellWidthFromMainInfo()
        {
            return cellWidthFromMainInfo;
        }

        internal void SetCellWidthFromMainInfo(float value)
        {
            cellWidthFromMainInfo = value;
        }

        internal float GetCellHeightFromMainInfo()
        {
            return cellHeightFromMainInfo;
        }

        internal void SetCellHeightFromMainInfo(float value)
        {
            cellHeightFromMainInfo = value;
        }

        internal int GetColumnIndexFromMainInfo()
        {
            return columnIndexFromMainInfo;
        }

        internal void SetColumnIndexFromMainInfo(int value)
        {
            columnIndexFromMainInfo = value;
        }

        internal int GetRowIndeFromMainInfo()
        {
            return rowIndeFromMainInfo;
        }

        internal void SeteRowIndeFromMainInfo(int value)
        {
            rowIndeFromMainInfo = value;
        }

        /// <summary>
        /// Gets or sets width of the cell in percents of the table width.
        /// </summary>
        public float FitWidth
        {
            // When the table has a non-empty DefaultColumnWidth, each read parses it with
            // float.Parse (current culture, which throws FormatException on non-numeric text) and
            // overwrites the stored value. For example, "30" makes FitWidth return 30 even after a
            // set to 50.
            get
            {
                if (this.GetTable() != null && !string.IsNullOrEmpty(this.GetTable().DefaultColumnWidth))
                {
                    m_FitWidth = float.Parse(this.GetTable().DefaultColumnWidth);
                }
                return m_FitWidth;
            }
            set { m_FitWidth = value; }
        }

        internal float GetCellWidthFromMap()
        {
            return cellWidthFromMap;
        }

        internal void SetCellWidthFromMap(float value)
        {
            cellWidthFromMap = value;
        }

        internal float GetCellHeightFromMap()
        {
            return cellHeightFromMap;
        }

        internal void SetCellHeightFromMap(float value)
        {
            cellHeightFromMap = value;
        }

        internal float GetCellTotalWidthFromMap()
        {
            return cellTotalWidthFromMap;
        }

        internal void SetCellTotalWidthFromMap(float value)
        {
            cellTotalWidthFromMap = value;
        }

        /// <summary>
        /// Gets or sets paragraphs in the current cell.
        /// </summary>
        public Paragraphs Paragraphs
        {
            get { return paragraphs; }
            set { paragraphs = value; }
        }

        /// <summary>
        /// Gets or sets a cell identifier for searching the cell in the tables collection.
        /// </summary>
        public string ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>
        /// Gets or sets the table that's contained this Cell.
        /// </summary>
        internal Table GetTable()
        {
            return this.table;
        }

        internal void SetTable(Table value)
        {
            this.table = value;
        }

        internal Row GetRow()
        {
            return this.row;
        }

        internal void SetRow(Row value)
        {
            this.row = value;
        }

        /// <summary>
        /// Gets or sets the number of columns that this cell spans over
        /// </summary>
        public int ColumnsSpan
        {
            get { return colspan; }
            // Values below 1 are ignored, so setting 0 keeps the previous span.
            set
            {
                if (value < 1)
                {
                    return;
                }

                this.colspan = value;
            }
        }

        /// <summary>
        /// Gets or sets the default text settings for the text in this cell.
        /// </summary>
        public TextInfo DefaultCellTextInfo
        {
            // Returns the stored object itself, not a copy. Before returning it, the getter writes
            // the cell's position in row.Cells as the column number and the row's rowNumber as the
            // row number, but only when the cell has a row.
            get
            {
                if (row != null)
                {
                    if (row.Cells != null)
                    {
                        defaultCellTextInfo.SetColumnNumber(row.Cells.IndexOf(this));
                    }
                }

                if (this.GetRow() != null)
                {
                    defaultCellTextInfo.SetRowNumber(this.GetRow().rowNumber);
                }

                return defaultCellTextInfo;
            }
            // Each Text paragraph already in the cell gets its own clone of the new value, which
            // replaces any text settings that paragraph had; other paragraph types and paragraphs
            // added later are left alone.
            set
            {
                this.defaultCellTextInfo = value;
                if (this.Paragraphs != null)
                {
                    foreach (Paragraph par in this.Paragraphs)
                    {
                        if (par is Text)
                        {
                            Text newText = par as Text;
                            newText.TextInfo = this.defaultCellTextInfo.Clone() as TextInfo;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the rotation angle, in degrees, for text within the cell.
        /// </summary>
        public VerticalTextRotationType VerticalTextRotationAngle
        {
            get { return m_VerticalTextRotationType; }
            set { m_VerticalTextRotationType = value; }
        }

        /// <summary>
        /// Gets or sets the vertical alignment for the cell.
        /// </summary>
        public VerticalAlignmentType VerticalAlignment
        {
            get { return verticalAlignment; }
            // The flag stays true once set, even if the default value is assigned.
            set
            {
                verticalAlignment = value;
                isVerticalAlignmentSet = true;
            }
        }

        internal bool GetIsCellAddedAsMerged()
        {
            return isCellAddedAsMerged;
        }

        internal void SetIsCellAddedAsMerged(bool value)
        {
            isCellAddedAsMerged = value;
        }

        internal bool GetIsCellForcedToAdd()
        {
            return isCellForcedToAdd;
        }

        internal void SetIsCellForcedToAdd(bool value)
        {
            isCellForcedToAdd = value;
        }

        /// <summary>
        /// Gets or sets the number of rows that the cell spans across
        /// </summary>
        public int RowSpan
        {
            get { return rowSpan; }
            set { rowSpan = value; }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Clones an object.
        /// </summary>
        /// <returns>Cloned object.</returns>
        public object Clone()
        {
            // The copy shares the source's Row reference but has no table and gets an empty
            // paragraph collection from the internal constructor.
            Cell cell = new Cell();
            cell.SetRow(this.GetRow());

            if (Border != null)
            {
                cell.Border = Border.Clone() as BorderInfo;
            }
            Util.SetInlineInfo(cell, this);

            if (Padding != null)
            {
                cell.Padding = Padding.Clone() as MarginInfo;
            }

            if (GetCellMarginFromMainInfo() != null)
            {
                cell.SetCellMarginFromMainInfo(GetCellMarginFromMainInfo().Clone() as MarginInfo);
            }

            // Read through the getter, so the value may come from the source table's
            // DefaultColumnWidth. The copy has no table, so its getter returns the stored number
            // as it is.
            cell.FitWidth = this.FitWidth;
            cell.VerticalAlignment = this.VerticalAlignment;
            cell.SetCellWidthFromMap(GetCellWidthFromMap());
            cell.SetCellHeightFromMap(GetCellHeightFromMap());
            cell.m_IsNoBorder = this.m_IsNoBorder;
            cell.SetCellWidthFromMainInfo(GetCellWidthFromMainInfo());
            cell.SetCellHeightFromMainInfo(GetCellHeightFromMainInfo());
            // The setter also raises isAlignmentSet; the direct field write after it stores the
            // same value again.
            cell.Alignment = this.Alignment;
            cell.alignment = this.alignment;

            // Reading the source's getter first stamps its column and row numbers into the text
            // settings before they are cloned; on the copy, the setter's loop finds no paragraphs.
            cell.DefaultCellTextInfo = DefaultCellTextInfo.Clone() as TextInfo;
            cell.ColumnsSpan = ColumnsSpan;
            cell.RowSpan = RowSpan;
            cell.VerticalAlignment = this.VerticalAlignment;
            cell.SetIsCellForcedToAdd(GetIsCellForcedToAdd());
            cell.SeteRowIndeFromMainInfo(GetRowIndeFromMainInfo());

            cell.VerticalTextRotationAngle = this.VerticalTextRotationAngle;

            // Clone appends "Clone" to the ID, so "A1" becomes "A1Clone"; CompleteClone keeps the
            // ID unchanged.
            if (ID != null)
            {
                cell.ID = ID + "Clone";
            }

            if (BackgroundImageFile != null)
            {
                cell.BackgroundImageFile = this.BackgroundImageFile;
            }

            return cell;
        }

        /// <summary>
        ///Clones an object.
        /// </summary>
        /// <returns>Cloned object.</returns>
        public object CompleteClone()
        {
            // Unlike Clone, this version also attaches the table, copies IsNoBorder through its
            // setter, keeps the ID as it is and copies the paragraphs.
            Cell cell = new Cell();
            cell.SetRow(this.GetRow());

            if (Border != null)
            {
                cell.Border = Border.Clone() as BorderInfo;
            }
            Util.SetInlineInfo(cell, this);

            if (Padding != null)
            {
                cell.Padding = Padding.Clone() as MarginInfo;
            }

            if (GetCellMarginFromMainInfo() != null)
            {
                cell.SetCellMarginFromMainInfo(GetCellMarginFromMainInfo().Clone() as MarginInfo);
            }

            cell.FitWidth = this.FitWidth;
            cell.SetCellWidthFromMap(GetCellWidthFromMap());
            cell.SetCellHeightFromMap(GetCellHeightFromMap());
            cell.SetCellWidthFromMainInfo(GetCellWidthFromMainInfo());
            cell.SetCellHeightFromMainInfo(GetCellHeightFromMainInfo());
            cell.Alignment = this.Alignment;
            cell.alignment = this.alignment;
            cell.VerticalAlignment = this.VerticalAlignment;

            // This runs while the copy's paragraph collection is still the empty one from the
            // constructor, so the setter's loop does nothing and the Text paragraphs copied below
            // keep their own TextInfo.
            cell.DefaultCellTextInfo = DefaultCellTextInfo.Clone() as TextInfo;
            cell.ColumnsSpan = ColumnsSpan;
            cell.RowSpan = RowSpan;
            cell.SetRow(this.GetRow());
            // When IsNoBorder is true, the setter drops the Border that was cloned above and sets
            // the copy's Border to null.
            cell.IsNoBorder = IsNoBorder;

            cell.SetTable(this.GetTable());

            cell.VerticalAlignment = this.VerticalAlignment;
            cell.SetIsCellForcedToAdd(GetIsCellForcedToAdd());
            cell.SeteRowIndeFromMainInfo(GetRowIndeFromMainInfo());

            cell.VerticalTextRotationAngle = this.VerticalTextRotationAngle;

            if (BackgroundImageFile != null)
            {
                cell.BackgroundImageFile = this.BackgroundImageFile;
            }

            if (ID != null)
            {
                cell.ID = this.ID;
            }

            // Each paragraph is matched against the type checks in the order they appear, and the
            // first match decides how it is copied. Any paragraph that matches none of these types
            // is not copied into the new cell.
            if (this.Paragraphs != null)
            {
                cell.Paragraphs = new Paragraphs();
                foreach (Paragraph paragraph in this.Paragraphs)
                {
                    if (paragraph is Heading)
                    {
                        Heading heading = paragraph as Heading;
                        Heading newHeading = heading.CompleteClone() as Heading;
                        cell.Paragraphs.Add(newHeading);
                    }
                    else if (paragraph is Text)
                    {
                        Text text = paragraph as Text;
                        Text newText = text.CompleteClone() as Text;
                        cell.Paragraphs.Add(newText);
                    }
                    else if (paragraph is Graph)
                    {
                        Graph image = paragraph as Graph;
                        Graph newGraph = image.CompleteClone() as Graph;
                        cell.Paragraphs.Add(newGraph);
                    }
                    else if (paragraph is Image)
                    {
                        Image image = paragraph as Image;
                        Image newImage = image.CompleteClone() as Image;
                        cell.Paragraphs.Add(newImage);
                    }
                    else if (paragraph is Table)
                    {
                        Table table = paragraph as Table;
                        // A table whose floatingBox is marked IsNeedRepeating is replaced in the
                        // copy by a complete clone of that floating box instead of the table.
                        if (table.floatingBox != null && table.floatingBox.IsNeedRepeating)
                        {
                            FloatingBox newFloatingBox = table.floatingBox.CompleteClone() as FloatingBox;
                            cell.Paragraphs.Add(newFloatingBox);
                        }
                        else
                        {
                            Table newTable = table.CompleteClone() as Table;
                            cell.Paragraphs.Add(newTable);
                        }
                    }
                    else if (paragraph is FloatingBox)
                    {
                        FloatingBox floatingBox = paragraph as FloatingBox;
                        FloatingBox newFloatingBox = floatingBox.CompleteClone() as FloatingBox;
                        cell.Paragraphs.Add(newFloatingBox);
                    }
                }
            }

            return cell;
        }

        #endregion

        /// <summary>
        /// Gets or sets a value specifying from the particular alignment to use to align text in the cell.
        /// </summary>
        public AlignmentType Alignment
        {
            get { return alignment; }
            set
            {
                this.alignment = value;
                isAlignmentSet = true;
            }
        }

        private bool isWordWrapped = true;

        /// <summary>
        /// Indicates whether long words should be separated.
        /// </summary>
        public bool IsWordWrapped
        {
            get { return isWordWrapped; }
            set { isWordWrapped = value; }
        }

        /// <summary>
        /// Concatenates the Content of every segment of each Text paragraph, in order and with no
        /// separators. Other paragraph types add nothing, so a cell without Text paragraphs returns
        /// an empty string.
        /// </summary>
        public string GetText()
        {

			StringBuilder sb = new StringBuilder();
            
            IEnumerator enumerator = this.Paragraphs.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Paragraph paragraph = (Paragraph)enumerator.Current;
                if (paragraph is Text)
                {
                    Text text = (Text)paragraph;
                    foreach (Segment seg in text.Segments)
                    {
                        sb.Append(seg.Content);
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Forwards the call to each paragraph that implements IStyle and skips the rest;
        /// DefaultCellTextInfo is not changed.
        /// </summary>
        void IStyle.ChangeFontName(string strFontName)
        {
            foreach (object par in this.Paragraphs)
            {
                if (par is IStyle)
                {
                    ((IStyle)par).ChangeFontName(strFontName);
                }
            }
        }

        void IStyle.ChangeFontSize(float floatFontSize)
        {
            foreach (object par in this.Paragraphs)
            {
                if (par is IStyle)
                {
                    ((IStyle)par).ChangeFontSize(floatFontSize);
                }
            }
        }

        /// <summary>
        /// Uses the last segment, across all Text paragraphs, that has a TextInfo and no
        /// InlineParagraph, and returns 0 when there is none. The result is (1 + ascender) *
        /// FontSize. If the font lookup throws, -0.21 is used as the ascender, so a font size of 10
        /// gives (1 - 0.21) * 10 = 7.9.
        /// </summary>
        internal float GetAscendentHeight(FontCash fontCash)
        {
            if ((this.Paragraphs == null) || (this.Paragraphs.Count == 0))
            {
                return 0;
            }
            Segment textSegment = null;
            foreach (Paragraph paragraph in this.Paragraphs)
            {
                if (paragraph is Text)
                {
                    foreach (Segment seg in ((Text)paragraph).Segments)
                    {
                        if (seg != null && seg.TextInfo != null && seg.InlineParagraph == null)
                        {
                            textSegment = seg;
                        }
                    }
                }
            }
            if (textSegment == null)
            {
                return 0;
            }
            float ascender;
            try
            {
                int font_number = fontCash.GetFontNumber(textSegment.TextInfo);
                ascender = fontCash.GetAscender(font_number);
            }
            catch (Exception)
            {
                ascender = -0.21f;
            }
            return (1 + ascender) * textSegment.TextInfo.FontSize;
        }
    }
}

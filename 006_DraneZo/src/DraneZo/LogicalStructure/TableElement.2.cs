using System;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents a <c>Table</c> element of a logical structure tree.
    /// </summary>
    public sealed class TableElement : BLSElement, DraneZo.Tagged.IAdjustPosition
    {
        private string columnWidths;
        private Table table;
        private ColumnAdjustment columnAdjustment;
        private BorderCornerStyle cornerStyle;
        private BorderInfo defaultCellBorder;
        private MarginInfo defaultCellPadding;
        private DraneZo.Text.TextState defaultCellTextState;
        /// <summary>
        /// The default comes from a resource string. ApplyToTable copies it only when it is
        /// non-empty, so setting null or "" leaves the Table's own default in place.
        /// </summary>
        private string defaultColumnWidth = ResourceStrings.GetString(936673521);
        private bool isBroken = true;
        private bool isBordersIncluded;
        private float left;
        private float top;
        private int repeatingColumnsCount = 0;
        private int repeatingRowsCount = 0;
        private DraneZo.Text.TextState repeatingRowsStyle;
        private Color backgroundColor = Color.Empty;
        private TableBroken broken;
        private BorderInfo border;
        private HorizontalAlignment alignment = HorizontalAlignment.Left;
        private DraneZo.Tagged.PositionSettings positionSettings;

        /// <summary>
        /// The backing Table exists only when no node is given. With a node, ApplyToTable and
        /// GroupCellsByRow skip their table work and only call the base.
        /// </summary>
        internal TableElement(ElementContext page, IDocumentObject node)
            : base(page, StructureTypeStandard.Table, node, AttributeOwnerStandard.Table)
        {
            if (node == null)
            {
                this.table = new Table();
            }
        }

        internal Table GetTable()
        {
            return this.table;
        }

        /// <summary>
        /// Gets or sets the background color. Default is <see cref="Color.Empty"/>.
        /// </summary>
        public Color BackgroundColor
        {
            get { return this.backgroundColor; }
            set { this.backgroundColor = value; }
        }

        /// <summary>
        /// Gets or sets the border info, if not set no border is used. Default is <c>null</c>.
        /// </summary>
        public BorderInfo Border
        {
            get { return this.border; }
            set { this.border = value; }
        }

        /// <summary>
        /// Gets or sets the horizontal table alignment within a text area container (column or page). 
        /// </summary>
        /// <value>The alignment. Default is <see cref="HorizontalAlignment.Left"/>.</value>

        public HorizontalAlignment Alignment
        {
            get { return this.alignment; }
            set { this.alignment = value; }
        }

        /// <summary>
        /// Gets or sets the miter type of border corners.
        /// </summary>
        /// <value>One of the values of <see cref="BorderCornerStyle"/>.</value>
        public BorderCornerStyle CornerStyle
        {
            get { return this.cornerStyle; }
            set { this.cornerStyle = value; }
        }

        /// <summary>
        /// Gets or sets TableBroken property of the TableElement
        /// Contains break information in case table breaks across several columns/pages
        /// </summary>
        /// <value>The Table broken.</value>
        public TableBroken Broken
        {
            get { return this.broken; }
            set { this.broken = value; }
        }

        /// <summary>
        /// Gets or sets whether the widths of all columns or just one of them should be adjusted.
        /// </summary>
        /// <value>A value of <see cref="ColumnAdjustment"/>.</value>
        public ColumnAdjustment ColumnAdjustment
        {
            get { return this.columnAdjustment; }
            set { this.columnAdjustment = value; }
        }

        /// <summary>
        /// Gets or sets the widths of all columns by defining a string with the requested widths separated by comma, 
        /// where [width] is defined following .
        /// <para>width := number 'pt' | number '%' | 'min' | 'max'.</para>
        /// <para>"pt" denotes "point", unit is user space units that can be transformed edited to centimeters, inches. </para>
        /// <para>"%" denotes percent of the maximum available width, which is differently calculated for tables within and outside of flow panels. </para>
        /// <para>"min" denotes the minimal column width of the cell having the maximum of natural minimal width of all cells within a column.</para>
        /// <para>"max" denotes the maximal column width of the cell having the minimum of natural maximal width of all cells within a column. </para>
        /// <para>where 'number' specifies a double value.</para>
        /// <para>NOTE: If this attribute is specified, the width of a column is calculated based on it, and other attributes are omitted.</para>
        /// </summary>
        public string ColumnWidths
        {
            get { return this.columnWidths; }
            set { this.columnWidths = value; }
        }

        /// <summary>
        /// Gets or sets the default border of the table's cells.
        /// </summary>
        public BorderInfo DefaultCellBorder
        {
            get { return this.defaultCellBorder; }
            set { this.defaultCellBorder = value; }
        }

        /// <summary>
        /// Gets or sets the default padding of the table's cells.
        /// </summary>
        public MarginInfo DefaultCellPadding
        {
            get { return this.defaultCellPadding; }
            set { this.defaultCellPadding = value; }
        }

        /// <summary>
        /// Represents the text state to be sued (if not stated otherwise in a cell).
        /// </summary>
        public DraneZo.Text.TextState DefaultCellTextState
        {
            get { if (this.defaultCellTextState == null)
                    this.defaultCellTextState = new DraneZo.Text.TextState();
                return this.defaultCellTextState; }
            set { this.defaultCellTextState = value; }
        }

        /// <summary>
        /// All columns are of this width, if not defined in a column. Differently as column attribute, this attribute is undefined by default.
        /// </summary>
        /// <value>The default column width.</value>
        public string DefaultColumnWidth
        {
            get { return this.defaultColumnWidth; }
            set { this.defaultColumnWidth = value; }
        }

        /// <summary>
        /// Gets or sets whether borders are repeated if a table is broken.
        /// </summary>
        /// <value><c>True</c> if borders are repeated; otherwise, <c>false</c>. Default is <c>true</c>.</value>
        public bool IsBroken
        {
            get { return this.isBroken; }
            set { this.isBroken = value; }
        }

        /// <summary>
        /// Gets or sets whether the bounding box of a block-level element shall include the space occupied by its border and padding.
        /// </summary>
        /// <value><c>true</c> if included; otherwise, <c>false</c>. Default is <c>false</c>.</value>
        public bool IsBordersIncluded
        {
            get { return this.isBordersIncluded; }
            set { this.isBordersIncluded = value; }
        }

        /// <summary>
        /// Gets or sets the starting position of the table from the left edge of the area.
        /// </summary>
        /// <value>The left position. Default is 0.0.</value>
        public float Left
        {
            get { return this.left; }
            set { this.left = value; }
        }

        /// <summary>
        /// Gets or sets the starting position of the table from the top edge of the area.
        /// </summary>
        /// <value>The top position. Default is 0.0.</value>
        public float Top
        {
            get { return this.top; }
            set { this.top = value; }
        }

        /// <summary>
        /// Gets or sets the number of leading columns to be repeated if a table is broken (counting from the left).
        /// </summary>
        /// <value>The repeating columns count. Default is 0.</value>
        public int RepeatingColumnsCount
        {
            get { return this.repeatingColumnsCount; }
            set { this.repeatingColumnsCount = value; }
        }

        /// <summary>
        /// Gets or sets the number of leading rows to be repeated if a table is broken (counting from the top).
        /// </summary>
        /// <value>The repeating rows count. Default is 0.</value>
        public int RepeatingRowsCount
        {
            get { return this.repeatingRowsCount; }
            set { this.repeatingRowsCount = value; }
        }

        /// <summary>
        /// Gets or sets the text state that is used for writing the repeating rows.
        /// </summary>
        /// <value>The repeating rows style. Default is <c>null</c>, i.e. the default values of the text state should be used.</value>
        public DraneZo.Text.TextState RepeatingRowsStyle
        {
            get { return this.repeatingRowsStyle; }
            set { this.repeatingRowsStyle = value; }
        }

        /// <summary>
        /// Copies the settings onto the Table before it is placed on the page. Reference settings
        /// that are null or empty are skipped so the Table keeps its own values. Value-type
        /// settings are always copied, defaults included.
        /// </summary>
        internal override void ApplyToTable()
        {
            if (table != null)
            {
                // Color.Empty means unset, so in that case the Table keeps its own background.
                if (this.backgroundColor != Color.Empty)
                {
                    table.BackgroundColor = this.backgroundColor;
                }
                if (this.border != null)
                {
                    table.Border = this.border;
                }
                table.Alignment = this.alignment;
                table.CornerStyle = this.cornerStyle;
                table.Broken = this.broken;
                table.ColumnAdjustment = this.columnAdjustment;
                if (!string.IsNullOrEmpty(this.columnWidths))
                {
                    table.ColumnWidths = this.columnWidths;
                }
                if (this.defaultCellBorder != null)
                {
                    table.DefaultCellBorder = this.defaultCellBorder;
                }
                if (this.defaultCellPadding != null)
                {
                    table.DefaultCellPadding = this.defaultCellPadding;
                }
                // The field is read here, not the property. The property getter would create an
                // empty TextState, which would then be copied. Once anything has read
                // DefaultCellTextState, the field is non-null and that instance is copied.
                if (this.defaultCellTextState != null)
                {
                    table.DefaultCellTextState = this.defaultCellTextState;
                }
                if (!string.IsNullOrEmpty(this.defaultColumnWidth))
                {
                    table.DefaultColumnWidth = this.defaultColumnWidth;
                }
                table.IsBroken = this.isBroken;
                table.IsBordersIncluded = this.isBordersIncluded;
                table.Left = this.left;
                table.Top = this.top;
                table.RepeatingColumnsCount = this.repeatingColumnsCount;
                table.RepeatingRowsCount = this.repeatingRowsCount;
                if (this.repeatingRowsStyle != null)
                {
                    table.RepeatingRowsStyle = this.repeatingRowsStyle;
                }
                // Only set by AdjustPosition. If it was never called, the Table's positioning
                // fields are left untouched.
                if (this.positionSettings != null)
                {
                    table.HorizontalAlignment = this.positionSettings.HorizontalAlignment;
                    table.Margin = this.positionSettings.Margin;
                    table.VerticalAlignment = this.positionSettings.VerticalAlignment;
                    table.IsFirstParagraphInColumn = this.positionSettings.IsFirstParagraphInColumn;
                    table.IsKeptWithNext = this.positionSettings.IsKeptWithNext;
                    table.IsInNewPage = this.positionSettings.IsInNewPage;
                    table.IsInLineParagraph = this.positionSettings.IsInLineParagraph;
                }
                // Order matters. The table is added to the builder's current page and then starts
                // at the builder's current position.
                this
                    .GetTaggedContext()
                    .GetBuilder()
                    .GetCurrentPage()
                    .Paragraphs.Add(table);

                table.SetStartPosition(
                    this
                        .GetTaggedContext()
                        .GetBuilder()
                        .GetCurrentPosition());

                // The structure element is converted from this TableElement.
                table.SetStructureElement(
                    ValueConverter4.Convert(this, null));

                // Moves the builder to the table's end, so the next element is placed after the
                // table.
                this
                    .GetTaggedContext()
                    .GetBuilder()
                    .SetCurrentPosition(
                        table
                            .GetEndPosition());
            }
            // Runs after the table work, and also when there is no backing table.
            base.ApplyToTable();
        }

        /// <inheritdoc />
        internal override void GroupCellsByRow()
        {
            // Registers each page that holds MCR content of this table with the builder. MCRs with
            // no page are skipped.
            if (table != null)
            {
                // -1 matches no page number, so the first MCR that has a page always registers.
                int lastPageNumber = -1;
                foreach (MCRElement mcrElement in FindElements<MCRElement>(true))
                {
                    if (mcrElement.GetPage() == null)
                    {
                        continue;
                    }
                    // Only changes from the previous page are registered, not distinct pages. For
                    // example, pages 1, 1, 2, 1 register 1, 2, 1, so page 1 is registered twice.
                    if (mcrElement.GetPage().Number != lastPageNumber)
                    {
                        this
                            .GetTaggedContext()
                            .GetBuilder()
                            .RegisterPage(
                                mcrElement.GetPage(),
                                this);
                        lastPageNumber = mcrElement.GetPage().Number;
                    }
                }
            }
            base.GroupCellsByRow();
        }

        /// <summary>
        /// Create a THead element, any existing are removed.
        /// </summary>
        /// <returns>The created THead.</returns>
        public TableTHeadElement CreateTHead()
        {
            TableTHeadElement tHead = GetTaggedContent().CreateTableTHeadElement();
            // The cast uses "as", so a result of another type comes back as null rather than
            // throwing.
            return AppendChild(tHead, true) as TableTHeadElement;
        }

        /// <summary>
        /// Create a TBody element, any existing are removed.
        /// </summary>
        /// <returns>The created TBody.</returns>
        public TableTBodyElement CreateTBody()
        {
            TableTBodyElement tBody = GetTaggedContent().CreateTableTBodyElement();
            return AppendChild(tBody, true) as TableTBodyElement;
        }

        /// <summary>
        /// Create a TFoot element, any existing are removed.
        /// </summary>
        /// <returns>The created TFoot.</returns>
        public TableTFootElement CreateTFoot()
        {
            TableTFootElement tFoot = GetTaggedContent().CreateTableTFootElement();
            return AppendChild(tFoot, true) as TableTFootElement;
        }

        /// <summary>
        /// The settings are only stored here and take effect in ApplyToTable. A later call replaces
        /// an earlier one, and null makes ApplyToTable skip positioning.
        /// </summary>
        public void AdjustPosition(DraneZo.Tagged.PositionSettings positionSettings)
        {
            this.positionSettings = positionSettings;
        }
    }
}

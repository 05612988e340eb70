using Color = DraneZo.Color;
using Table = DraneZo.Table;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents a table of the document.
    /// </summary>
    public sealed class TableElement : BLSElement
    {
        private Table pdfTable = null;
        private bool isBordersIncluded = false;
        private float pdfLeft = 0, pdfTop = 0;
        private int repeatingColumnsCount = 0, repeatingRowsCount = 0;
        private DraneZo.Text.TextState pdfRepeatingRowsStyle;
        private DraneZo.Text.TextState defaultCellTextState = null;

        internal TableElement(ElementContext pdfLs, ElementSource settings)
            : base(pdfLs, StructureTypeStandard.Table, settings, AttributeOwnerStandard.Table)
        {
            // The table is created only when there are no settings. With settings, GetTable
            // returns null, and both CommitToDocument and LinkMarkedContent skip their table work.
            if(settings == null)
                this.pdfTable = new Table();
        }

        /// <summary>
        /// Gets PDF DraneZo.Table entity.
        /// </summary>
        internal Table GetTable() => pdfTable;

        /// <summary>
        /// Gets or sets the background color of whole table.
        /// </summary>
        public Color BackgroundColor { get; set; } = Color.Empty;

        /// <summary>
        /// Gets or sets the border of whole table.
        /// </summary>
        public BorderInfo Border { get; set; } = null;

        /// <summary>
        /// Gets or sets the horizontal alignment of the whole table.
        /// </summary>
        public HorizontalAlignment Alignment { get; set; } = HorizontalAlignment.Left;

        /// <summary>
        /// Gets or sets the corner type of the table.
        /// </summary>
        public BorderCornerStyle CornerStyle { get; set; }

        /// <summary>
        /// Gets or sets the property of breaking the table - page, column, etc.
        /// </summary>
        public TableBroken Broken { get; set; }

        /// <summary>
        /// Gets or sets the column adjustment for table.
        /// </summary>
        public ColumnAdjustment ColumnAdjustment { get; set; }

        /// <summary>
        /// Gets or sets the column widths of the table. For example: "100 20%,20%,100 20".
        /// </summary>
        public string ColumnWidths { get; set; } = null;

        /// <summary>
        /// Gets or sets the border of cells, which didn't have their own border - as a prototype of their border.
        /// </summary>
        public BorderInfo DefaultCellBorder { get; set; } = null;

        /// <summary>
        /// Gets or sets the 'padding' of information in cells
        /// - the four empty spaces between cell border and
        /// table contents - cell's values, such as text
        /// value, image or another table.
        /// </summary>
        public MarginInfo DefaultCellPadding { get; set; } = null;

        /// <summary>
        /// Gets or sets the default text state for cells with empty states.
        /// </summary>
        public DraneZo.Text.TextState DefaultCellTextState
        {
            get
            {
                if (this.defaultCellTextState == null)
                    this.defaultCellTextState = new DraneZo.Text.TextState();
                return this.defaultCellTextState;
            }
            set => this.defaultCellTextState = value;
        }

        /// <summary>
        /// Gets or sets the default column width for table
        /// if it has to rebuild it's structure because
        /// removing rows or adding new columns.
        /// </summary>
        public string DefaultColumnWidth { get; set; } = "100";

        /// <summary>
        /// Gets or sets a value indicating whether it is allowed to break the table to fit in with
        /// further text or start on a new page (or column) to remain contiguous.
        /// </summary>
        public bool IsBroken { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the border is included or not.
        /// </summary>
        public bool IsBordersIncluded { get => isBordersIncluded; set => isBordersIncluded = value; }

        /// <summary>
        /// Gets or sets the distance between the left side of the table's container and the edge of the page.
        /// </summary>
        public float Left { get => pdfLeft; set => pdfLeft = value; }

        /// <summary>
        /// Gets or sets the distance (in points) between the start of the table and the beginning of the table's container
        /// (page, main table or another container).
        /// </summary>
        public float Top { get => pdfTop; set => pdfTop = value; }

        /// <summary>
        /// Gets or sets the number of first repeating columns, filled with the information of this column's cells. Default value is 0.
        /// </summary>
        public int RepeatingColumnsCount
        {
            get => this.repeatingColumnsCount;
            set => this.repeatingColumnsCount = value;
        }

        /// <summary>
        /// Gets or sets the number of first repeating rows, filled with the information of this row's cells. Default value is 0.
        /// </summary>
        public int RepeatingRowsCount
        {
            get => this.repeatingRowsCount;
            set => this.repeatingRowsCount = value;
        }

        /// <summary>
        /// Gets or sets the fixed rows parameters.
        /// </summary>
        public DraneZo.Text.TextState RepeatingRowsStyle
        {
            get => this.pdfRepeatingRowsStyle;
            set => this.pdfRepeatingRowsStyle = value;
        }

        /// <summary>
        /// Copies this element's settings onto the table before placing it. Optional values are
        /// copied only when set: a non-empty color, a non-null object, a non-empty string.
        /// Otherwise the table keeps its own defaults. Alignment, corner style, break mode, column
        /// adjustment, flags, position and repeat counts are always copied.
        /// </summary>
        internal override void CommitToDocument()
        {
            if (this.pdfTable != null)
            {
                if (this.BackgroundColor != Color.Empty)
                    this.pdfTable.BackgroundColor = this.BackgroundColor;
                if (this.Border != null)
                    this.pdfTable.Border = this.Border;

                this.pdfTable.Alignment = this.Alignment;
                this.pdfTable.CornerStyle = this.CornerStyle;
                this.pdfTable.Broken = this.Broken;
                this.pdfTable.ColumnAdjustment = this.ColumnAdjustment;
                if (!string.IsNullOrEmpty(this.ColumnWidths))
                    this.pdfTable.ColumnWidths = this.ColumnWidths;
                if (this.DefaultCellBorder != null)
                    this.pdfTable.DefaultCellBorder = this.DefaultCellBorder;
                if (this.DefaultCellPadding != null)
                    this.pdfTable.DefaultCellPadding = this.DefaultCellPadding;
                // Reads the field rather than the property. The property getter would create an
                // empty TextState and overwrite the table's own default even when the caller never
                // set one.
                if (this.defaultCellTextState != null)
                    this.pdfTable.DefaultCellTextState = this.defaultCellTextState;
                // The default "100" is non-empty, so this is copied unless the caller cleared it
                // to null or "".
                if (!string.IsNullOrEmpty(this.DefaultColumnWidth))
                    this.pdfTable.DefaultColumnWidth = this.DefaultColumnWidth;
                this.pdfTable.IsBroken = this.IsBroken;
                this.pdfTable.IsBordersIncluded = this.isBordersIncluded;
                this.pdfTable.Left = this.pdfLeft;
                this.pdfTable.Top = this.pdfTop;
                this.pdfTable.RepeatingColumnsCount = this.repeatingColumnsCount;
                this.pdfTable.RepeatingRowsCount = this.repeatingRowsCount;
                if (this.pdfRepeatingRowsStyle != null)
                    this.pdfTable.RepeatingRowsStyle = this.pdfRepeatingRowsStyle;

                {
                    // Each call adds the table to Paragraphs again, so this is meant to run once
                    // per element.
                    this.gyzh().gbvt().gqyk().Paragraphs.Add(this.pdfTable);
                    this.pdfTable.harg(this.gyzh().gbvt().gqyf());

                    this.pdfTable.hare(ContentHelper.bfek(this.gzcw(), null));
                    this.gyzh().gbvt().gqyg(this.pdfTable.harf());
                }
            }
            // Runs after the table is placed, and also when there is no table.
            base.CommitToDocument();
        }

        internal override void LinkMarkedContent()
        {
            MCRElement mcr = null;
            if (this.pdfTable != null)
            {
                // -1 is a start value that no Number is expected to equal, so the first MCR with a
                // non-null gzac always triggers gqyp. After that, gqyp runs only when Number
                // differs from the previous handled MCR. For example, Numbers 3, 3, 4, 3 give
                // three calls: for 3, 4 and 3.
                int rowNumber = -1;
                foreach (var row in this.FindElements<MCRElement>(true))
                {
                    mcr = row;
                    // These MCRs are skipped without touching rowNumber, so they do not split a
                    // run of equal Numbers.
                    if (mcr.gzac() == null)
                        continue;
                    if (mcr.gzac().Number != rowNumber)
                    {
                        this.gyzh().gbvt().gqyp(mcr.gzac(), this);
                        rowNumber = mcr.gzac().Number;
                    }
                }
            }
            base.LinkMarkedContent();
        }

        /// <summary>
        /// Creates a new element which will be used as THead child.
        /// </summary>
        /// <returns>Created new element.</returns>
        public TableTHeadElement CreateTHead()
        {
            TableTHeadElement tableTHeadElement = this.gyzj().CreateTableTHeadElement();
            // Because of the "as" cast, this returns null if AppendChild returns something other
            // than a TableTHeadElement.
            return this.AppendChild(tableTHeadElement) as TableTHeadElement;
        }

        /// <summary>
        /// Creates a new element which will be used as TBody child.
        /// </summary>
        /// <returns>Created new element.</returns>
        public TableTBodyElement CreateTBody()
        {
            TableTBodyElement tableTBodyElement = this.gyzj().CreateTableTBodyElement();
            // Returns null if AppendChild returns something other than a TableTBodyElement.
            return this.AppendChild(tableTBodyElement) as TableTBodyElement;
        }

        /// <summary>
        /// Creates a new element which will be used as TFoot child.
        /// </summary>
        /// <returns>Created new element.</returns>
        public TableTFootElement CreateTFoot()
        {
            TableTFootElement tableTFootElement = this.gyzj().CreateTableTFootElement();
            // Returns null if AppendChild returns something other than a TableTFootElement.
            return this.AppendChild(tableTFootElement) as TableTFootElement;
        }
    }
}

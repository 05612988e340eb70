using System.Drawing;
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Element for row of table (TR element) can contain TD and TH elements.
    /// </summary>
    public sealed class TableTRElement : TableChildElement
    {
        /// <summary>
        /// Defines background color of row (if specified it overrides color of table, but it can be overridden
        /// by color of cell).
        /// </summary>
        private Color backgroundColor = Color.Empty;

        /// <summary>
        /// Defines border of row.
        /// </summary>
        private BorderInfo border;

        /// <summary>
        /// Defines default border of cell.
        /// </summary>
        private BorderInfo defaultCellBorder;

        /// <summary>
        /// Sets a minimum <see cref="Row"/> height
        /// </summary>
        private double minRowHeight;

        /// <summary>
        /// Fixed <see cref="Row"/> height
        /// </summary>
        private double fixedRowHeight;

        /// <summary>
        /// Sets a condition for the row to move altogether on a NewPage (together with TR element)
        /// </summary>
        private bool isInNewPage;

        /// <summary>
        /// Specifies that current row is broken on 2 pieces with at least one cell.
        /// </summary>
        private bool isRowBroken;

        /// <summary>
        /// Defines default properties of text which can placed inside table cell.
        /// </summary>
        private DraneZo.Text.TextState defaultCellTextState;

        /// <summary>
        /// Defines default padding of table cell.
        /// </summary>
        private MarginInfo defaultCellPadding;

        /// <summary>
        /// Defines item vertical alignment in row.
        /// </summary>
        private VerticalAlignment verticalAlignment;

        /// <summary>
        /// Indicates the <see cref="Row"/> instance created during <see cref="Page"/> layout of tagged content.
        /// </summary>
        private Row row;

        /// <summary>
        /// Every instance is tagged TR, whatever the caller passes.
        /// </summary>
        internal TableTRElement(DocumentContext context, PdfObject pdfObject)
            : base(context, StructureTypeStandard.TR, pdfObject)
        {
        }

        /// <summary>
        /// Gets the <see cref="Row"/> instance created during <see cref="Page"/> layout of tagged content.
        /// </summary>
        internal Row GetRow()
        {
            // Null until page layout of the tagged content has created a Row.
            return this.row;
        }

        /// <inheritdoc cref="Row.BackgroundColor" />
        public Color BackgroundColor
        {
            // Color.Empty means unset. A row color overrides the table's, and a cell color
            // overrides the row's.
            get { return this.backgroundColor; }
            set { this.backgroundColor = value; }
        }

        /// <inheritdoc cref="Row.Border"/>
        public BorderInfo Border
        {
            get { return this.border; }
            set { this.border = value; }
        }

        /// <inheritdoc cref="Row.DefaultCellBorder"/>
        public BorderInfo DefaultCellBorder
        {
            get { return this.defaultCellBorder; }
            set { this.defaultCellBorder = value; }
        }

        /// <inheritdoc cref="Row.MinRowHeight"/>
        public double MinRowHeight
        {
            // Both heights start at 0 and are stored without validation, so negative values are
            // kept as given.
            get { return this.minRowHeight; }
            set { this.minRowHeight = value; }
        }

        /// <inheritdoc cref="Row.FixedRowHeight"/>
        public double FixedRowHeight
        {
            get { return this.fixedRowHeight; }
            set { this.fixedRowHeight = value; }
        }

        /// <inheritdoc cref="Row.IsInNewPage"/>
        public bool IsInNewPage
        {
            get { return this.isInNewPage; }
            set { this.isInNewPage = value; }
        }

        /// <summary>
        /// Gets or sets whether current row was broken on 2 pieces with at least one cell.
        /// </summary>
        public bool IsRowBroken
        {
            get { return this.isRowBroken; }
            set { this.isRowBroken = value; }
        }

        /// <inheritdoc cref="Row.DefaultCellTextState" />
        public DraneZo.Text.TextState DefaultCellTextState
        {
            get
            {
                // The text state is created on first read. Assigning null makes the next read
                // return a new default state.
                if (this.defaultCellTextState == null)
                {
                    this.defaultCellTextState = new DraneZo.Text.TextState();
                }
                return this.defaultCellTextState;
            }

            set { this.defaultCellTextState = value; }
        }

        /// <inheritdoc cref="Row.DefaultCellPadding"/>
        public MarginInfo DefaultCellPadding
        {
            get { return this.defaultCellPadding; }
            set { this.defaultCellPadding = value; }
        }

        /// <inheritdoc cref="Row.VerticalAlignment"/>
        public VerticalAlignment VerticalAlignment
        {
            // This starts at the enum's zero value, while cells start at Center.
            get { return this.verticalAlignment; }
            set { this.verticalAlignment = value; }
        }

        /// <summary>
        /// Creates new table header (<see cref="TableTHElement"/>) and append to current element.
        /// </summary>
        /// <returns>Created element.</returns>
        public TableTHElement CreateTH()
        {
            // The cell is created through the tagged content and then appended. The as-cast yields
            // null if AppendChild returns another type.
            TableTHElement element = GetTaggedContent().CreateTableTHElement();
            return AppendChild(element, true) as TableTHElement;
        }

        /// <summary>
        /// Creates new table data cell (<see cref="TableTDElement"/>) and append to current element.
        /// </summary>
        /// <returns>Created element.</returns>
        public TableTDElement CreateTD()
        {
            // The same rule applies as for CreateTH: create first, then append, with null if the
            // appended result is not a TableTDElement.
            TableTDElement element = GetTaggedContent().CreateTableTDElement();
            return AppendChild(element, true) as TableTDElement;
        }
    }
}

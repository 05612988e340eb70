namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Defines class representing table Tr element
    /// </summary>
    public sealed class TableTRElement : TableChildElement
    {

	    /// <summary>
        /// current TableRow
	    /// </summary>
        private Row m_oRow;

	    //Text styling and Markup:
        private Color m_cBackgroundColor = Color.Empty;
        /// <summary>
        /// Border, default cell border and default cell padding start as null. Nothing in this
        /// class fills them in.
        /// </summary>
        private BorderInfo m_border;
        private BorderInfo m_DefaultCellBorder;
        /// <summary>
        /// Both heights start at zero. The setters take any double, including negative values.
        /// </summary>
        private double minRowHeight;
        private double m_FixedRowHeight = 0;
        /// <summary>
        /// These two flags are only stored here. This class never reads them itself.
        /// </summary>
        private bool m_bInNewPage; //for multi page generation
        private bool m_RowIsBroken; //for multi page generation
        private DraneZo.Text.TextState m_DefaultCellTextState;
        private MarginInfo m_DefaultCellPadding;
        /// <summary>
        /// There is no initializer, so this starts at the enum's zero value. TableCellElement
        /// instead defaults its own vertical alignment to Center.
        /// </summary>
        private VerticalAlignment m_verticalAlignment;


        /// <summary>
        /// Initializes a new instance of the <see cref="TableTRElement"/> class.
        /// </summary>
        /// <param name="document">Tagged PDF document</param>
        /// <param name="context">Context for build inherited objects</param>
        internal TableTRElement(DocumentBase document, IDocumentNode context)
            : base(document, StructureTypeStandard.TR, context)
        {
        }

        internal Row GetRow()
        {
            return this.m_oRow;
        }
        /// <summary>
        /// Gets or sets background color of current row
        /// </summary>
        public Color BackgroundColor
        {
            get { return this.m_cBackgroundColor; }
            set { this.m_cBackgroundColor = value; }

        }
        /// <summary>
        /// Gets and sets borders of current row
        /// </summary>
        public BorderInfo Border
        {
            get { return this.m_border; }
            set { this.m_border = value; }
        }
        /// <summary>
        /// Gets and sets default borders of cells in current row
        /// </summary>
        public BorderInfo DefaultCellBorder
        {
            get { return this.m_DefaultCellBorder; }
            set { this.m_DefaultCellBorder = value; }
        }
        /// <summary>
        /// Gets and sets minimal height of the current row
        /// </summary>
        public double MinRowHeight
        {
            get { return this.minRowHeight; }
            set { this.minRowHeight = value; }
        }
        /// <summary>
        /// Height for fixed tables. If the row cannot fit to the height, then exception mustn't be exposed and cut out content in cells and should be showed message in debug mode
        /// </summary>
        public double FixedRowHeight
        {
            get { return this.m_FixedRowHeight; }
            set { this.m_FixedRowHeight = value; }
        }
        /// <summary>
        /// Gets or sets information about this row should begin with new page
        /// </summary>
        public bool IsInNewPage
        {
            get { return this.m_bInNewPage; }
            set { this.m_bInNewPage = value; }
        }/// <summary>
        /// Gets or sets flag whether row is broken and last part already drawn
        /// </summary>
        public bool IsRowBroken
        {
            get { return this.m_RowIsBroken; }
            set { this.m_RowIsBroken = value; }
        }

        /// <summary>
        /// Gets or sets default cell text state, it will be applied to all cell contents
        /// </summary>
        public DraneZo.Text.TextState DefaultCellTextState
        {
            get
            {
                // As in the cell class, the row text state is created on first read, so the getter
                // never returns null. Assigning null resets it to a new empty state on the next
                // read.
                if (this.m_DefaultCellTextState == null)
                {
                    this.m_DefaultCellTextState = new DraneZo.Text.TextState();
                }
                return this.m_DefaultCellTextState;
            }

            set
            {
                this.m_DefaultCellTextState = value;
            }
        }

        /// <summary>
        /// Gets or sets information about default cell padding
        /// </summary>
        public MarginInfo DefaultCellPadding
        {
            get { return this.m_DefaultCellPadding; }
            set { this.m_DefaultCellPadding = value; }
        }

        /// <summary>
        /// Gets or sets the value of Vertical Alignment
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            get { return this.m_verticalAlignment; }
            set { this.m_verticalAlignment = value; }
        }
        /// <summary>
        /// Creates new logical structure <see cref="TableTHElement">table header element</see>.
        /// </summary>
        /// <remarks>The resulting element will be not attached to any parent elements until <see cref="AppendChild(DraneZo.Tagged.TaggedNode)">AppendChild</see> 
        /// or <see cref="InsertBefore(DraneZo.Tagged.TaggedNode, DraneZo.Tagged.TaggedNode)">InsertBefore</see> is called directly or for the parent's ascendant.</remarks>
        /// <returns>created <see cref="TableTHElement"/></returns>
        public TableTHElement CreateTH()
        {
            // The header cell comes from the table factory and goes through AppendChild on this
            // row before it is returned. The cast gives null for any other node type.
            TableTHElement element = CreateTableDomFactory().CreateTableTHElement();
            return this.AppendChild(element, true) as TableTHElement;
        }

        /// <summary>
        /// Creates new logical structure <see cref="TableTDElement">table data element</see>.
        /// </summary>
        /// <remarks>The resulting element will be not attached to any parent elements until <see cref="AppendChild(DraneZo.Tagged.TaggedNode)">AppendChild</see> 
        /// or <see cref="InsertBefore(DraneZo.Tagged.TaggedNode, DraneZo.Tagged.TaggedNode)">InsertBefore</see> is called directly or for the parent's ascendant.</remarks>
        /// <returns>created <see cref="TableTDElement"/></returns>
        public TableTDElement CreateTD()
        {
            // This works the same way as CreateTH, but with the factory's TD element.
            TableTDElement element = CreateTableDomFactory().CreateTableTDElement();
            return this.AppendChild(element, true) as TableTDElement;
        }
    }
}

using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents the [TR] table row table.
    /// </summary>
    public sealed class TableTRElement : TableChildElement
    {
        #region fields
        private Row _row;
        /// <summary>
        /// Color.Empty marks a row with no background chosen.
        /// </summary>
        private Color _backgroundColor = Color.Empty;
        private BorderInfo _border;
        private BorderInfo _defaultCellBorder;
        /// <summary>
        /// Both heights start at 0. The setters take any value without checks, including negative
        /// numbers.
        /// </summary>
        private double _minRowHeight;
        private double _fixedRowHeight;
        private bool _isInNewPage;
        private bool _isRowBroken;
        private TextState _defaultCellTextState;
        private MarginInfo _defaultCellPadding;
        /// <summary>
        /// Unlike TableCellElement, which starts at Center, this starts at the enum's default
        /// value.
        /// </summary>
        private VerticalAlignment _verticalAlignment;
        #endregion

        #region internal constructors
        internal TableTRElement(LogicalStructureDocument doc, IPage reader)
            : base(doc, StructureTypeStandard.TR, reader)
        {
        }
        #endregion

        #region internal properties
        internal Row GetRow() { return _row; }
        #endregion

        #region public properties
        /// <summary>
        /// Gets or sets the base background color for the row.
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return _backgroundColor;
            }
            set
            {
                _backgroundColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the table row border.
        /// </summary>
        public BorderInfo Border
        {
            get
            {
                return _border;
            }
            set
            {
                _border = value;
            }
        }

        /// <summary>
        /// Gets or sets the cell default border.
        /// </summary>
        public BorderInfo DefaultCellBorder
        {
            get
            {
                return _defaultCellBorder;
            }
            set
            {
                _defaultCellBorder = value;
            }
        }

        /// <summary>
        /// Gets or sets minimum height for the rows.
        /// </summary>
        public double MinRowHeight
        {
            get
            {
                return _minRowHeight;
            }
            set
            {
                _minRowHeight = value;
            }
        }

        /// <summary>
        /// Gets or sets fixed height for the rows.
        /// </summary>
        public double FixedRowHeight
        {
            get
            {
                return _fixedRowHeight;
            }
            set
            {
                _fixedRowHeight = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether start the table's row on a new page.
        /// </summary>
        public bool IsInNewPage
        {
            get
            {
                return _isInNewPage;
            }
            set
            {
                _isInNewPage = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether allow to break the tables row or not.
        /// </summary>
        public bool IsRowBroken
        {
            get
            {
                return _isRowBroken;
            }
            set
            {
                _isRowBroken = value;
            }
        }

        /// <summary>
        /// Gets or sets the cell default text state.
        /// </summary>
        public TextState DefaultCellTextState
        {
            get
            {
                // The TextState is created on first read, so the getter never returns null.
                // Setting null makes the next read create a new one.
                if (_defaultCellTextState == null)
                    _defaultCellTextState = new TextState();
                return _defaultCellTextState;
            }

            set
            {
                _defaultCellTextState = value;
            }
        }

        /// <summary>
        /// Gets or sets the margin (for top, right, bottom, left) for the table row.
        /// </summary>
        public MarginInfo DefaultCellPadding
        {
            get
            {
                return _defaultCellPadding;
            }
            set
            {
                _defaultCellPadding = value;
            }
        }

        /// <summary>
        /// Gets or sets the row vertical alignment. Determines how the cell's content is justified during rendering.
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            get
            {
                return _verticalAlignment;
            }
            set
            {
                _verticalAlignment = value;
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Establishes a table header [TH] within a table element 
        /// </summary>
        /// <returns>The created <see cref="TableTHElement"/>.</returns>
        public TableTHElement CreateTH()
        {
            var tableHeaderCellElement = GetCreator().CreateTableTHElement();
            // The `as` cast yields null if AppendChild returns another type. CreateTD behaves the
            // same way.
            return AppendChild(tableHeaderCellElement, true) as TableTHElement;
        }

        /// <summary>
        /// Establishes a table data cell [TD] within a table element 
        /// </summary>
        /// <returns>The created <see cref="TableTDElement"/>.</returns>
        public TableTDElement CreateTD()
        {
            var dataCellElement = GetCreator().CreateTableTDElement();
            return AppendChild(dataCellElement, true) as TableTDElement;
        }
        #endregion
    }
}

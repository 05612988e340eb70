using DraneZo.Tagged;
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Logical structure element representing table.
    /// </summary>
    public sealed class TableElement : BLSElement, IAdjustPosition
    {
        /// <summary>
        /// _table exists only when the element was built without a reader. CommitToDocument and
        /// AfterFlush skip all table work when it is null.
        /// </summary>
        private Table _table;
        private Color _backgroundColor = DraneZo.Color.Empty;
        private BorderInfo _border;
        private HorizontalAlignment _alignment = HorizontalAlignment.Left;
        private BorderCornerStyle _cornerStyle;
        private TableBroken _tableBroken;
        private ColumnAdjustment _columnAdjustment;
        private string _columnWidths;
        private BorderInfo _defaultCellBorder;
        private MarginInfo _defaultCellPadding;
        private TextState _defaultCellTextState;
        /// <summary>
        /// The default width is "1", so commit always copies a column width unless the caller sets
        /// null or an empty string.
        /// </summary>
        private string _defaultColumnWidth = "1";
        private bool _isBroken = true;
        private bool _isBordersIncluded;
        private float _left;
        private float _top;
        private int _repeatingColumnsCount;
        private int _repeatingRowsCount;
        private TextState _repeatingRowsStyle;
        /// <summary>
        /// This is kept by reference from AdjustPosition and read only at commit time. Later
        /// changes to the same PositionSettings object are still picked up.
        /// </summary>
        private PositionSettings _positionSettings;
        #region internal constructors
        internal TableElement(LogicalStructureDocument doc, IPage reader)
            : base(doc, StructureTypeStandard.Table, reader, AttributeOwnerStandard.Table)
        {
            if (reader == null)
                _table = new DraneZo.Table();
        }
        #endregion

        #region internal properties
        /// <summary>
        /// Gets <see cref="Table"/> initialized by this structure element.
        /// </summary>
        internal Table GetTable() { return _table; }
        #endregion

        #region public properties
        /// <summary>
        /// Gets or sets the base background color for the table. Default - transparent.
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
        /// Gets or sets the table border information.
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
        /// Gets or sets the horizontal alignment.
        /// </summary>
        public HorizontalAlignment Alignment
        {
            get
            {
                return _alignment;
            }
            set
            {
                _alignment = value;
            }
        }

        /// <summary>
        /// Gets or sets border corner style.
        /// </summary>
        public BorderCornerStyle CornerStyle
        {
            get
            {
                return _cornerStyle;
            }
            set
            {
                _cornerStyle = value;
            }
        }

        /// <summary>
        /// Gets or sets table breaking style (or page break style).
        /// </summary>
        public TableBroken Broken
        {
            get
            {
                return _tableBroken;
            }
            set
            {
                _tableBroken = value;
            }
        }

        /// <summary>
        /// Gets or sets the column adjustment.
        /// </summary>
        public ColumnAdjustment ColumnAdjustment
        {
            get
            {
                return _columnAdjustment;
            }
            set
            {
                _columnAdjustment = value;
            }
        }

        /// <summary>
        /// Gets or sets columns widths more than default (DefaultColumnWidth).
        /// If there are remaining column widths that are not specified in the given string,
        /// they will be set to the table's default width through the DefaultColumnWidth attribute.
        /// </summary>
        /// <example>
        /// <code>
        /// tableElement.ColumnWidths = "80 60";
        /// tableElement.DefaultColumnWidth = "50";
        /// </code>
        /// </example>
        public string ColumnWidths
        {
            get
            {
                return _columnWidths;
            }
            set
            {
                _columnWidths = value;
            }
        }

        /// <summary>
        /// Gets or sets the border information for the table cell elements. Default - No borders.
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
        /// Gets or sets the margin (for top, right, bottom, left) for the table cells.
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
        /// Gets or sets the cell default text state for all table cells.
        /// </summary>
        public TextState DefaultCellTextState
        {
            get
            {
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
        /// Gets or sets the width of the table columns by default.
        /// </summary>
        public string DefaultColumnWidth
        {
            get
            {
                return _defaultColumnWidth;
            }
            set
            {
                _defaultColumnWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the table is allowed to break among the pages.
        /// </summary>
        public bool IsBroken
        {
            get
            {
                return _isBroken;
            }
            set
            {
                _isBroken = value;
            }
        }

        /// <summary>
        /// Gets or sets a value representing if borders should be included.
        /// </summary>
        public bool IsBordersIncluded
        {
            get { return _isBordersIncluded; }
            set
            {
                _isBordersIncluded = value;
            }
        }

        /// <summary>
        /// Gets or sets the left position of the table in the track. Default - 0.
        /// </summary>
        public float Left
        {
            get
            {
                return _left;
            }
            set
            {
                _left = value;
            }
        }

        /// <summary>
        /// Gets or sets the top position of the table in the track. Default - 0.
        /// </summary>
        public float Top
        {
            get
            {
                return _top;
            }
            set
            {
                _top = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of columns that shall be repeated as leading columns with the same innerText as this.
        /// </summary>
        public int RepeatingColumnsCount
        {
            get
            {
                return _repeatingColumnsCount;
            }
            set
            {
                _repeatingColumnsCount = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of rows that shall be repeated as leading rows with the same innerText as this.
        /// </summary>
        public int RepeatingRowsCount
        {
            get
            {
                return _repeatingRowsCount;
            }
            set
            {
                _repeatingRowsCount = value;
            }
        }

        /// <summary>
        /// Gets or sets the repeating rows style.
        /// </summary>
        public TextState RepeatingRowsStyle
        {
            get
            {
                return _repeatingRowsStyle;
            }
            set
            {
                _repeatingRowsStyle = value;
            }
        }
        #endregion

        #region internal methods
        /// <summary>
        /// Copies the collected settings onto the page table. Value-type settings always overwrite
        /// the table's own values. Reference-type and string settings are copied only when they are
        /// set, so the table keeps its own defaults for anything left unset.
        /// </summary>
        internal override void CommitToDocument()
        {
            if (_table != null)
            {
                // Color.Empty means the caller never chose a colour, so the table keeps its own
                // background.
                if (_backgroundColor != Color.Empty)
                    _table.BackgroundColor = _backgroundColor;
                if (_border != null)
                    _table.Border = _border;
                _table.Alignment = _alignment;
                _table.CornerStyle = _cornerStyle;
                _table.Broken = _tableBroken;
                _table.ColumnAdjustment = _columnAdjustment;
                // A null or empty string is skipped rather than clearing the table's column
                // widths.
                if (!string.IsNullOrEmpty(_columnWidths))
                    _table.ColumnWidths = _columnWidths;
                if (_defaultCellBorder != null)
                    _table.DefaultCellBorder = _defaultCellBorder;
                if (_defaultCellPadding != null)
                    _table.DefaultCellPadding = _defaultCellPadding;
                if (_defaultCellTextState != null)
                    _table.DefaultCellTextState = _defaultCellTextState;
                if (!string.IsNullOrEmpty(_defaultColumnWidth))
                    _table.DefaultColumnWidth = _defaultColumnWidth;
                _table.IsBroken = _isBroken;
                _table.IsBordersIncluded = _isBordersIncluded;
                _table.Left = _left;
                _table.Top = _top;
                _table.RepeatingColumnsCount = _repeatingColumnsCount;
                _table.RepeatingRowsCount = _repeatingRowsCount;
                if (_repeatingRowsStyle != null)
                    _table.RepeatingRowsStyle = _repeatingRowsStyle;

                // These are applied only after AdjustPosition has stored non-null settings. They
                // override the table's Margin and alignment even if those were set some other way.
                if (_positionSettings != null)
                {
                    _table.HorizontalAlignment = _positionSettings.HorizontalAlignment;
                    _table.Margin = _positionSettings.Margin;
                    _table.VerticalAlignment = _positionSettings.VerticalAlignment;
                    _table.IsFirstParagraphInColumn = _positionSettings.IsFirstParagraphInColumn;
                    _table.IsKeptWithNext = _positionSettings.IsKeptWithNext;
                    _table.IsInNewPage = _positionSettings.IsInNewPage;
                    _table.IsInLineParagraph = _positionSettings.IsInLineParagraph;
                }

                // The table is added to the paragraphs of the page returned by AddPage.
                Doc.Context.AddPage().Paragraphs.Add(_table);
  
                _table.SetDocument(Doc.Context.PdfDocument);
                // The id must be set before AddInParentTree below, because that call reads
                // _table.Id.
                _table.SetId(ConvertHelper.ToStringOrDefault(Id, null));

                Doc.Context.AddInParentTree(_table.Id);
            }
            // The base commit runs whether or not a page table was created.
            base.CommitToDocument();
        }

        internal override void AfterFlush()
        {
            if (_table != null)
            {
                // -1 is the starting marker, so the first reference is handled unless its Number
                // is itself -1.
                int tableNumber = -1;
                // SetAttributesForRevisions runs once for each run of consecutive references
                // sharing a Number, not once per distinct Number. For example, Numbers 5, 5, 7, 5
                // give three calls: 5, 7, 5.
                foreach (MCRElement mcr in FindElements<MCRElement>(true))
                {
                    // An MCR without a reference attribute is skipped and does not reset the run.
                    if (mcr.GetReferenceAttribute() == null)
                        continue;

                    if (mcr.GetReferenceAttribute().Number != tableNumber)
                    {
                        Doc.Context.SetAttributesForRevisions(mcr.GetReferenceAttribute(), this);
                        tableNumber = mcr.GetReferenceAttribute().Number;
                    }
                }
            }

            base.AfterFlush();
        }
        #endregion

        #region public methods
        /// <summary>
        /// Creates [TH] table header and appends it to the current <see cref="TableElement"/>.
        /// </summary>
        /// <returns>The created <see cref="TableTHeadElement"/>.</returns>
        public TableTHeadElement CreateTHead()
        {
            var tableHeadElement = GetCreator().CreateTableTHeadElement();
            // The `as` cast yields null if AppendChild returns an object of another type. The same
            // holds for CreateTBody and CreateTFoot.
            return AppendChild(tableHeadElement, true) as TableTHeadElement;
        }

        /// <summary>
        /// Creates [TBODY] table body and appends it to the current <see cref="TableElement"/>.
        /// </summary>
        /// <returns>The created <see cref="TableTBodyElement"/>.</returns>
        public TableTBodyElement CreateTBody()
        {
            var tableBodyElement = GetCreator().CreateTableTBodyElement();
            return AppendChild(tableBodyElement, true) as TableTBodyElement;
        }

        /// <summary>
        /// Creates [TFOOT] table footer and appends it to the current <see cref="TableElement"/>.
        /// </summary>
        /// <returns>The created <see cref="TableTFootElement"/>.</returns>
        public TableTFootElement CreateTFoot()
        {
            var tableFootElement = GetCreator().CreateTableTFootElement();
            return AppendChild(tableFootElement, true) as TableTFootElement;
        }
        #endregion

        /// <summary>
        /// Adjust object position.
        /// Works only for tagged PDF files!
        /// </summary>
        /// <param name="positionSettings"></param>
        public void AdjustPosition(PositionSettings positionSettings)
        {
            // This only stores the settings; nothing moves until CommitToDocument. A second call
            // replaces the first, and null discards them.
            _positionSettings = positionSettings;
        }
    }
}

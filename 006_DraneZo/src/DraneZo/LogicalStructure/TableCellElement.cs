using DraneZo.Tagged;
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Defines the cell of the table element.
    /// </summary>
    public abstract class TableCellElement : TableChildElement, ITextElement, IAdjustPosition
    {
        private Cell _cell;
        private Color _backgroundColor = Color.Empty;
        private BorderInfo _border;
        private bool _isNoBorder;
        private MarginInfo _padding;
        /// <summary>
        /// Defaults are left horizontal alignment, centred vertical alignment and word wrap on.
        /// </summary>
        private HorizontalAlignment _alignment = HorizontalAlignment.Left;
        private TextState _defaultCellTextState;
        private StructureTextState structureTextState;
        private bool _isWordWrapped = true;
        internal TextFragment _fragmentText;
        private VerticalAlignment _verticalAlignment = VerticalAlignment.Center;
        /// <summary>
        /// Spans start at 1, so a new cell covers exactly one column and one row.
        /// </summary>
        private int _colSpan = 1;
        private int _rowSpan = 1;
        /// <summary>
        /// With no editor a fresh text fragment is created. With an editor _fragmentText stays
        /// null, so GetTextFragment returns null.
        /// </summary>
        internal TableCellElement(TaggedPdfBuilder parent, StructureTypeStandard structureType, IStreamObject editor) : base(parent, structureType, editor)
        {
            if (editor == null)
            {
                _fragmentText = new TextFragment();
            }
        }

        internal Cell GetCell()
        {
            return _cell;
        }

        /// <summary>
        /// Gets or sets the BackgroundColor property. BackgroundColor is the default background color of the table.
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
        /// Gets or sets the Border property. Border is the default border description of the table.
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
        /// Gets or sets the flag indicating that borders are hidden.
        /// </summary>
        public bool IsNoBorder
        {
            get
            {
                return _isNoBorder;
            }
            set
            {
                _isNoBorder = value;
            }
        }

        /// <summary>
        /// Gets or sets the Margin property. Margin is the default padding of the table.
        /// </summary>
        public MarginInfo Margin
        {
            get
            {
                return _padding;
            }
            set
            {
                _padding = value;
            }
        }

        /// <summary>
        /// Gets or sets the Alignment property. Alignment is the default alignment of the table.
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
        /// Gets or sets the default Text State of the cell.
        /// </summary>
        public TextState DefaultCellTextState
        {
            get
            {
                // Created on first read, so callers can set fields on it without assigning a state
                // first. Assigning null makes the next read create a new empty state.
                if (_defaultCellTextState == null)
                {
                    _defaultCellTextState = new TextState();
                }

                return _defaultCellTextState;
            }
            set
            {
                _defaultCellTextState = value;
            }
        }

        /// <summary>
        /// Gets or sets the IsWordWrapped property. The cell is extended according to the text.
        /// </summary>
        public bool IsWordWrapped
        {
            get
            {
                return _isWordWrapped;
            }
            set
            {
                _isWordWrapped = value;
            }
        }

        /// <summary>
        /// Gets or sets the VerticalAlignment property. VerticalAlignment is the alignment of a cell paragraphs.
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

        /// <summary>
        /// Gets or sets the quantity of columns that a single cell can cover.
        /// </summary>
        public int ColSpan
        {
            get
            {
                return _colSpan;
            }
            // Stored as given with no range check, so zero or negative spans are kept unchanged.
            set
            {
                _colSpan = value;
            }
        }

        /// <summary>
        /// Gets or sets the quantity of rows a single cell can cover.
        /// </summary>
        public int RowSpan
        {
            get
            {
                return _rowSpan;
            }
            // Stored as given with no range check, so zero or negative spans are kept unchanged.
            set
            {
                _rowSpan = value;
            }
        }

        internal TextFragment GetTextFragment()
        {
            return _fragmentText;
        }

        /// <summary>
        /// The value that controls setup of state of the paragraph text.
        /// </summary>
        public StructureTextState StructureTextState
        {
            get
            {
                // Created on first read and never replaced, since there is no setter.
                // AdjustPosition and callers share this one instance.
                if (structureTextState == null)
                {
                    structureTextState = new StructureTextState();
                }
                return structureTextState;
            }
        }

        /// <summary>
        /// Add text to the cell.
        /// </summary>
        /// <param name="text">The text.</param>
        public void SetText(string text)
        {
            // The text goes through the marked-content label helper and does not touch
            // _fragmentText.
            LogicalStructureHelpers.SetMcrLabel(this, text);
        }

        public void AdjustPosition(PositionSettings positionSettings)
        {
            // Reading StructureTextState here creates it if no earlier read did.
            StructureTextStateExtensions.ApplyPositionSettings(this.StructureTextState, positionSettings);
        }

        internal override void OnReset()
        {
            base.OnReset();
        }
    }
}

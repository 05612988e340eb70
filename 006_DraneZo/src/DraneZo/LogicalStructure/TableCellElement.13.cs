using DraneZo.Text;
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Base class for cells object (TableHeaderCellElement and TableDataCellElement)
    /// </summary>
    public abstract class TableCellElement : TableChildElement, ITextElement, IAdjustPosition
    {
        #region fields
        private Cell _cell;
        /// <summary>
        /// Color.Empty stands for "no background chosen".
        /// </summary>
        private Color _backgroundColor = DraneZo.Color.Empty;
        private BorderInfo _border;
        private HorizontalAlignment _alignment = HorizontalAlignment.Left;
        private bool _isNoBorder;
        private bool _isWordWrapped = true;
        private MarginInfo _margin;
        /// <summary>
        /// The cell starts vertically centred. TableTRElement instead starts at the enum's default
        /// value.
        /// </summary>
        private VerticalAlignment _verticalAlignment = VerticalAlignment.Center;
        private TextState _defaultCellTextState;
        /// <summary>
        /// Spans start at 1. The setters store any value as given, including zero or negative
        /// numbers.
        /// </summary>
        private int _colSpan = 1;
        private int _rowSpan = 1;
        private StructureTextState _structureTextState;
        private TextFragment _textFragment;
        #endregion

        #region internal constructor
        internal TableCellElement(LogicalStructureDocument doc, StructureTypeStandard structureType, IPage reader)
            : base(doc, structureType, reader)
        {
            // The TextFragment is created only when no reader is given. For an element built over
            // a reader, GetTextFragment returns null.
            if (reader == null)
                _textFragment = new TextFragment();
        }
        #endregion

        #region internal methods

        internal Cell GetCell() { return _cell; }

        internal TextFragment GetTextFragment()
        {
            return _textFragment;
        }
        #endregion

        #region public properties
        /// <summary>
        /// Gets or sets the background color for the cell.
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
        /// Gets or sets the border information for the cell.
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
        /// Gets or sets a value indicating whether this <see cref="TableCellElement"/> has no border.
        /// </summary>
        /// <value><c>true</c> if no border; otherwise, <c>false</c>.</value>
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
        /// Gets or sets the margin for the cell.
        /// </summary>
        /// <value>The margin info.</value>
        public MarginInfo Margin
        {
            get { return _margin; }
            set
            {
                _margin = value;
            }
        }

        /// <summary>
        /// Gets or sets the horizontal alignment. Determines how the cell's content is justified during rendering.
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
        /// Gets or sets the default cell's text state.
        /// </summary>
        /// <value> TextState value</value>
        public TextState DefaultCellTextState
        {
            get
            {
                // The TextState is created on first read, so the getter never returns null.
                // Assigning null only discards the current instance, and the next read creates a
                // fresh one.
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
        /// Gets or sets a value indicating whether content of the cell will be broken by words during cell width insufficiency.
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
        /// Gets or sets the vertical alignment. Determines how the cell's content is justified during rendering.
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
        /// Gets or sets the number of columns a cell spans.
        /// </summary>
        public int ColSpan
        {
            get
            {
                return _colSpan;
            }
            set
            {
                _colSpan = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of rows a cell spans.
        /// </summary>
        public int RowSpan
        {
            get
            {
                return _rowSpan;
            }
            set
            {
                _rowSpan = value;
            }
        }
        #endregion

        /// <summary>
        /// There is no setter, and the instance is created on first read. Every AdjustPosition call
        /// therefore works on the same StructureTextState.
        /// </summary>
        public StructureTextState StructureTextState
        {
            get
            {
                if (_structureTextState == null)
                    _structureTextState = new StructureTextState();
                return _structureTextState;
            }
        }

        /// <summary>
        /// Appends the text in child MCRElements. Text styling options used
        /// </summary>
        public void SetText(string text)
        {
            TextElementHelper.AppendText(this, text);
        }


        /// <summary>
        /// Adjust object position.
        /// Works only for tagged PDF files!
        /// </summary>
        /// <param name="positionSettings"></param>
        public void AdjustPosition(PositionSettings positionSettings)
        {
            // Reading StructureTextState here creates it if it does not exist yet, so position
            // settings are never lost to a null.
            StructureTextState.AdjustPosition(positionSettings);
        }

        #region internal methods
        internal override void AfterFlush()
        {
            base.AfterFlush();
        }
        #endregion


    }
}

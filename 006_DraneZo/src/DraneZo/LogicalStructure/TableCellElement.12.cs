using DraneZo.Tagged;
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Abstract base for table cell structure elements. It keeps the cell's layout values
    /// (background, border, margins, alignment, wrapping, spans) and its text state, and it
    /// supports text setting and position adjustment.
    /// </summary>
    public abstract class TableCellElement : TableChildElement, ITextElement, IAdjustPosition
    {
        private Cell _cell = null;

        private Color _backgroundColor = Color.Empty; // Хранит значение свойства BackgroundColor
        private BorderInfo _border; // Хранит значение свойства Border
        private bool _isNoBorder = false; // Хранит значение свойства IsNoBorder
        private MarginInfo _margin; // Хранит значение свойства Margin
        private HorizontalAlignment _alignment = HorizontalAlignment.Left; // Хранит значение свойства Alignment
        private bool _isWordWrapped = true; // Хранит значение свойства IsWordWrapped
        private VerticalAlignment _verticalAlignment = VerticalAlignment.Center; // Хранит значение свойства VerticalAlignment
        /// <summary>
        /// Spans default to 1, meaning the cell covers only its own column and row. The setters
        /// store any value as given, including zero or negative numbers.
        /// </summary>
        private int _colSpan = 1; // Хранит значение свойства ColSpan
        private int _rowSpan = 1; // Хранит значение свойства RowSpan
        private TextState _defaultCellTextState;
        private StructureTextState _elementTextState;
        private TextFragment _textFragment;

        internal TableCellElement(ElementContext parent, StructureTypeStandard standard, IPdfObject pdfObject) : base(parent, standard, pdfObject)
        {
            // A fresh TextFragment is created only when no PDF object backs the element. Elements
            // read from an existing object leave it null, so GetTextFragment may return null.
            if (pdfObject == null)
                _textFragment = new TextFragment();
        }

        internal Cell GetCell()
        {
            return _cell;
        }

        /// <summary>
        /// Gets or sets the cell's BackgroundColor property.
        /// </summary>
        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set { _backgroundColor = value; }
        }

        /// <summary>
        /// Gets or sets the cell's Border property.
        /// </summary>
        public BorderInfo Border
        {
            get { return _border; }
            set { _border = value; }
        }

        /// <summary>
        /// Gets or sets the cell's IsNoBorder property.
        /// If this properry is true no borders for the cell are displayed.
        /// </summary>
        public bool IsNoBorder
        {
            get { return _isNoBorder; }
            set { _isNoBorder = value; }
        }

        /// <summary>
        /// Gets or sets the cell's MarginInfo property.
        /// </summary>
        public MarginInfo Margin
        {
            get { return _margin; }
            set { _margin = value; }
        }

        /// <summary>
        /// Gets or sets the cell's HorizontalAlignment property.
        /// </summary>
        public HorizontalAlignment Alignment
        {
            get { return _alignment; }
            set { _alignment = value; }
        }

        /// <summary>
        /// Gets or sets the cell's TextState property.
        /// </summary>
        public TextState DefaultCellTextState
        {
            get
            {
                // Created on first read so the getter never returns null. Setting null discards
                // the current state, and the next read creates a new default TextState.
                if (_defaultCellTextState == null)
                    _defaultCellTextState = new TextState();
                return _defaultCellTextState;
            }
            set { _defaultCellTextState = value; }
        }

        /// <summary>
        /// Gets or sets the cell's IsWordWrapped property.
        /// </summary>
        public bool IsWordWrapped
        {
            get { return _isWordWrapped; }
            set { _isWordWrapped = value; }
        }

        /// <summary>
        /// Gets or sets the cell's VerticalAlignment property.
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            get { return _verticalAlignment; }
            set { _verticalAlignment = value; }
        }

        /// <summary>
        /// Gets or sets the cell's ColSpan property.
        /// </summary>
        public int ColSpan
        {
            get { return _colSpan; }
            set { _colSpan = value; }
        }

        /// <summary>
        /// Gets or sets the cell's RowSpan property.
        /// </summary>
        public int RowSpan
        {
            get { return _rowSpan; }
            set { _rowSpan = value; }
        }

        internal TextFragment GetTextFragment()
        {
            return _textFragment;
        }

        /// <summary>
        /// Gets the object that stores text state information of this table cell element.
        /// </summary>
        /// <remarks>Works for a tagged PDF only.</remarks>
        public StructureTextState StructureTextState
        {
            get
            {
                // Created once on first read and kept, since there is no setter to replace it.
                if (_elementTextState == null)
                    _elementTextState = new StructureTextState();
                return _elementTextState;
            }
        }

        /// <summary>
        /// Sets new text in the element.
        /// Replaces the text in the first MarkedContentElement in the element or creates a new MarkedContentElement with that text.
        /// </summary>
        /// <param name="text">Text to set.</param>
        /// <remarks>Works for a tagged PDF only.</remarks>
        public void SetText(string text)
        {
            TableCellElement element = this;
            string newText = text;
            // MarkedContentFactory replaces the text in the first marked content element or
            // creates a new one holding the text.
            MCRElement mcrElement = MarkedContentFactory.SetText(element, newText);
        }

        /// <inheritdoc />
        public void AdjustPosition(PositionSettings positionSettings)
        {
            // Reading StructureTextState here creates it if it does not exist yet, so adjustment
            // always has a state to work on.
            TextPositionAdjuster.AdjustPosition(StructureTextState, positionSettings);
        }

        internal override void ClearCaches()
        {
            // The cell fields are plain property values rather than caches, so only base state is
            // cleared.
            base.ClearCaches();
        }
    }
}

using System.Drawing;
using DraneZo.Operators;
using DraneZo.Text;
using DraneZo.Tagged;
using HorizontalAlignment = DraneZo.HorizontalAlignment;
using VerticalAlignment = DraneZo.VerticalAlignment;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents an structure element for table cell.
    /// </summary>
    public abstract class TableCellElement : TableChildElement, ITextElement, IAdjustPosition
    {
        private Cell _cell;
        /// <summary>
        /// Defaults to Color.Empty, not to any visible color.
        /// </summary>
        private Color _backgroundColor = Color.Empty;
        private BorderInfo _borderInfo;
        private bool _isNoBorder;
        private MarginInfo _marginInfo;
        private HorizontalAlignment _alignment = HorizontalAlignment.Left;
        private Pdf.Text.TextState _textState;
        private StructureTextState _structureTextState;
        /// <summary>
        /// Defaults differ from the zero values: wrapping is on, text is left aligned, vertical
        /// alignment is centered and both spans are 1.
        /// </summary>
        private bool _wordwrapped = true; 
        private VerticalAlignment _verticalAlignment = VerticalAlignment.Center;
        private int _colSpan=1;
        private int _rowSpan=1;
        private TextFragment _textFragment;

        internal TableCellElement(ElementContext2 parent, StructureTypeStandard structureType, IStyleContext2 namespace_)
            : base(parent, structureType, namespace_)
        {
            // Only a cell built without a namespace context gets its own TextFragment; otherwise
            // GetTextFragment returns null.
            if (namespace_ == null)
                _textFragment = new TextFragment();
        }

        internal Cell GetCell()
        {
            return this._cell;
        }

        /// <summary>
        /// Gets or sets background color of all cells.
        /// </summary>
        public Color BackgroundColor
        {
            get { return this._backgroundColor; }
            set { this._backgroundColor = value; }
        }

        /// <summary>
        /// Gets or sets vertical and horizontal cells' borders color and width.
        /// </summary>
        public BorderInfo Border
        {
            get { return _borderInfo; }
            set { this._borderInfo = value; }
        }

        /// <summary>
        /// Gets or sets whether cell borders are visible. 
        /// </summary>
        public bool IsNoBorder
        {
            get { return _isNoBorder; }
            set { this._isNoBorder = value; }
        }

        /// <summary>
        /// Gets or sets cell margin.
        /// </summary>
        public MarginInfo Margin
        {
            get { return _marginInfo; }
            set { this._marginInfo = value; }
        }

        /// <summary>
        /// Gets or sets cell content alignment.
        /// <example>DraneZo.HorizontalAlignment.Center – centered text.</example>
        /// </summary>
        public HorizontalAlignment Alignment
        {
            get { return this._alignment; }
            set { this._alignment = value; }
        }

        /// <summary>
        /// Gets default cell text state TextState. 
        /// </summary>
        public Pdf.Text.TextState DefaultCellTextState
        {
            // Created on first read, so this getter never returns null; setting null makes the
            // next read create a fresh default TextState.
            get { return _textState ?? (_textState = new Pdf.Text.TextState()); }
            set { this._textState = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text is wordwrapped. 
        /// <example>True – text will be wrapped in TableColumnWidths cell, and contents of the cell will extend down the page, as many lines as required to display the text. False - the text continues on a single line </example>
        /// </summary>
        public bool IsWordWrapped
        {
            get { return this._wordwrapped; }
            set { this._wordwrapped = value; }
        }

        /// <summary>
        /// Gets or sets vertical alignment.
        /// <example>DraneZo.VerticalAlignment.Center – horizontal line go through center of table cell text.</example>
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            get { return this._verticalAlignment; }
            set { this._verticalAlignment = value; }
        }

        /// <summary>
        /// Gets or sets colspan attribute.
        /// </summary>
        public int ColSpan
        {
            get { return _colSpan; }
            set { _colSpan = value; }
        }

        /// <summary>
        /// Gets or sets rowspan attribute.
        /// </summary>
        public int RowSpan
        {
            get { return _rowSpan; }
            set { _rowSpan = value; }
        }

        /// <summary>
        /// Null when the element was built with a namespace context (see the constructor).
        /// </summary>
        internal TextFragment GetTextFragment()
        {
            return _textFragment;
        }

        public StructureTextState StructureTextState
        {
            // Created on first read and has no setter, so the same instance is kept for the
            // element's lifetime.
            get { return _structureTextState ?? (_structureTextState = new StructureTextState()); }
        }

        public void SetText(string text)
        {
            // Each call appends a new MCRElement child, so calling twice adds a second text item
            // rather than replacing the first.
            this.AppendChild(new MCRElement(this, text));
        }

        public void AdjustPosition(PositionSettings positionSettings)
        {
            // Reading StructureTextState creates it if needed, so this works before any text state
            // has been touched.
            this.StructureTextState.AdjustPosition(positionSettings);
        }
    }
}

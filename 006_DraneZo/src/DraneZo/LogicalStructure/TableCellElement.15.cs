using DraneZo.Tagged;
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Base abstract class for table cells - TH, TD.
    /// </summary>
    public abstract class TableCellElement : TableChildElement, ITextElement, IAdjustPosition
    {
        private Cell cell;

        /// <summary>
        /// Defaults for a new cell are an empty background colour, left and vertically centred
        /// alignment, and word wrapping on.
        /// </summary>
        private Color backgroundColor = Color.Empty;
        private BorderInfo border;
        private bool isNoBorder;
        private MarginInfo margin;
        private DraneZo.Text.TextState defaultCellTextState;
        private HorizontalAlignment alignment = HorizontalAlignment.Left;
        private bool isWordWrapped = true;
        private VerticalAlignment verticalAlignment = VerticalAlignment.Center;
        private StructureTextState structureTextState;

        internal TableCellElement(PdfDocumentContext context, StructureTypeStandard structureType,
            IPdfObject pdfObject)
            : base(context, structureType, pdfObject)
        {
            // Only a cell created without an existing PDF object gets an empty text fragment. For
            // a cell built over an existing object, GetTextFragment returns null.
            if (pdfObject is null)
                cellContent = new TextFragment();
        }

        internal Cell GetCell()
        {
            return cell;
        }

        /// <summary>
        /// Background color. Table cells only.
        /// </summary>
        public Color BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; }
        }

        /// <summary>
        /// Border. Table cells only.
        /// </summary>
        public BorderInfo Border
        {
            get { return border; }
            set { border = value; }
        }

        /// <summary>
        /// No border. Table cells only.
        /// </summary>
        public bool IsNoBorder
        {
            get { return isNoBorder; }
            set { isNoBorder = value; }
        }

        /// <summary>
        /// Margin. Table cells only.
        /// </summary>
        public MarginInfo Margin
        {
            get { return margin; }
            set { margin = value; }
        }

        /// <summary>
        /// Gets or sets alignment. Table cells only.
        /// </summary>
        public HorizontalAlignment Alignment
        {
            get { return alignment; }
            set { alignment = value; }
        }

        /// <summary>
        /// Gets or sets default text state for cell
        /// </summary>
        public DraneZo.Text.TextState DefaultCellTextState
        {
            get
            {
                // Created on first read, so the getter never returns null. Assigning null makes
                // the next read create a fresh default state.
                if (defaultCellTextState == null)
                {
                    defaultCellTextState = new DraneZo.Text.TextState();
                }
                return defaultCellTextState;
            }
            set { defaultCellTextState = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is word wrapped.
        /// </summary>
        /// <value>
        /// true if word wrapped; otherwise, false.
        /// </value>
        public bool IsWordWrapped
        {
            get { return isWordWrapped; }
            set { isWordWrapped = value; }
        }

        /// <summary>
        /// Gets or sets VerticalAlignment. Table cells only.
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            get { return verticalAlignment; }
            set { verticalAlignment = value; }
        }

        /// <summary>
        /// Spans start at 1. The setter stores any value, including zero or negative, without
        /// checking.
        /// </summary>
        private int colSpan = 1;

        /// <summary>
        /// Gets or sets ColSpan. Table cells only.
        /// </summary>
        public int ColSpan
        {
            get { return colSpan; }
            set { colSpan = value; }
        }

        private int rowSpan = 1;

        /// <summary>
        /// Gets or sets RowSpan. Table cells only.
        /// </summary>
        public int RowSpan
        {
            get { return rowSpan; }
            set { rowSpan = value; }
        }
        /// <summary>
        /// Assigned only in the constructor, and only when no PDF object was supplied.
        /// </summary>
        private TextFragment cellContent;

        /// <summary>
        /// Gets the cell content.
        /// </summary>
        internal TextFragment GetTextFragment()
        {
            return cellContent;
        }

        /// <summary>
        /// Gets structure text state
        /// </summary>
        public StructureTextState StructureTextState
        {
            get
            {
                // Created once on first read and then kept. There is no setter, so callers change
                // this instance rather than replace it.
                if (structureTextState is null)
                    structureTextState = new StructureTextState();
                return structureTextState;
            }
        }

        /// <summary>
        /// Sets text in cell.
        /// </summary>
        /// <param name="text">New text</param>
        public void SetText(string text)
        {
            MarkedContentFactory.ejqw(this, text);
        }

        /// <summary>
        /// Adjusts element position on a page using new settings.
        /// </summary>
        /// <param name="positionSettings">Position adjustment settings.</param>
        public void AdjustPosition(PositionSettings positionSettings)
        {
            // Goes through the property, not the field, so a text state exists before it is handed
            // on.
            PositionAdjuster.bmis(StructureTextState, positionSettings);
        }
    }
}

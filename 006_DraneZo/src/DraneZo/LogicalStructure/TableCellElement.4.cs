using System.Drawing;
using DraneZo.Operators;
using DraneZo.Text;
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// A base abstract class that provides access to whole functionality of table cells: TD and TH.
    /// This element contains TextFragment properties, and so users can insert text into table cells
    /// with the same transparency as taking place on the flow pages.
    /// </summary>
    public abstract class TableCellElement : TableChildElement, ITextElement, IAdjustPosition
    {
        /// <summary>
        /// The <see cref="Cell"/> object obtained after table layout processing.
        /// </summary>
        private Cell cell;

        /// <summary>
        /// Defines color of background for this cell element. If color is not specified, then background 
        /// of row or table will be used.
        /// </summary>
        private Color backgroundColor = Color.Empty;

        /// <summary>
        /// Defines border of table cell.
        /// </summary>
        private BorderInfo border;

        /// <summary>
        /// Defines that this table cell should have no border.
        /// </summary>
        private bool isNoBorder;

        /// <summary>
        /// Defines space around the contents of table cell.
        /// </summary>
        private MarginInfo margin;

        /// <summary>
        /// Defines text properties of the text placed in this cell.
        /// </summary>
        private DraneZo.Text.TextState defaultCellTextState;

        /// <summary>
        /// Defines horizontal alignment of the content of the cell.
        /// </summary>
        private HorizontalAlignment alignment = HorizontalAlignment.Left;

        /// <summary>
        /// Specifies the wordwrap.
        /// </summary>
        private bool isWordWrapped = true;

        /// <summary>
        /// Defines vertical alignment of the content of the cell.
        /// </summary>
        private VerticalAlignment verticalAlignment = VerticalAlignment.Center;

        /// <summary>
        /// Specifies count of spanning columns.
        /// </summary>
        private int colSpan = 1;

        /// <summary>
        /// Specifies count of spanning rows.
        /// </summary>
        private int rowSpan = 1;

        /// <summary>
        /// Additional "Direction" property to support text Directionality (LTR and RTL) properties
        /// </summary>
        private StructureTextState structureTextState;

        /// <summary>
        /// Contains the text fragment of the cell text
        /// </summary>
        private DraneZo.Text.TextFragment textFragment;

        /// <summary>
        /// Only cells created without a PDF object start with an empty TextFragment. Cells built
        /// from an existing object get none, and GetTextFragment returns null for them.
        /// </summary>
        internal TableCellElement(DocumentContext context, StructureTypeStandard structureType, PdfObject pdfObject)
            : base(context, structureType, pdfObject)
        {
            if (pdfObject == null)
            {
                this.textFragment = new DraneZo.Text.TextFragment();
            }
        }

        /// <summary>
        /// Gets <see cref="Cell"/> object obtained after table layout processing.
        /// </summary>
        internal Cell GetCell()
        {
            // Null until a Cell has been assigned after layout.
            return this.cell;
        }

        /// <inheritdoc cref="Cell.BackgroundColor" />
        public Color BackgroundColor
        {
            get { return this.backgroundColor; }
            set { this.backgroundColor = value; }
        }

        /// <inheritdoc cref="Cell.Border"/>
        public BorderInfo Border
        {
            get { return this.border; }
            set { this.border = value; }
        }

        /// <inheritdoc cref="Cell.IsNoBorder" />
        public bool IsNoBorder
        {
            get { return this.isNoBorder; }
            set { this.isNoBorder = value; }
        }

        /// <inheritdoc cref="Cell.Margin" />
        public MarginInfo Margin
        {
            get { return this.margin; }
            set { this.margin = value; }
        }

        /// <inheritdoc cref="Cell.Alignment" />
        public HorizontalAlignment Alignment
        {
            get { return this.alignment; }
            set { this.alignment = value; }
        }

        /// <summary>
        /// Gets or sets default text state of the cell's paragraphs. The properties of the cell's <see cref="TextState"/> object 
        /// propagate on new paragraph objects which are created during new content adding.
        /// </summary>
        public DraneZo.Text.TextState DefaultCellTextState
        {
            get 
            {
                // The text state is created on first read, so the getter never returns null.
                // Setting null makes the next read create a fresh default TextState.
                if (this.defaultCellTextState == null)
                {
                    this.defaultCellTextState = new DraneZo.Text.TextState();
                }
                return this.defaultCellTextState;
            }
            set { this.defaultCellTextState = value; }
        }

        /// <inheritdoc cref="Cell.IsWordWrapped" />
        public bool IsWordWrapped
        {
            get { return this.isWordWrapped; }
            set { this.isWordWrapped = value; }
        }

        /// <inheritdoc cref="Cell.VerticalAlignment" />
        public VerticalAlignment VerticalAlignment
        {
            get { return this.verticalAlignment; }
            set { this.verticalAlignment = value; }
        }

        /// <inheritdoc cref="Cell.ColSpan" />
        public int ColSpan
        {
            // No range check is made, so zero or negative spans are stored as given. Both spans
            // start at 1.
            get { return this.colSpan; }
            set { this.colSpan = value; }
        }

        /// <inheritdoc cref="Cell.RowSpan" />
        public int RowSpan
        {
            get { return this.rowSpan; }
            set { this.rowSpan = value; }
        }

        /// <summary>
        /// Gets cell text fragment.
        /// </summary>
        internal DraneZo.Text.TextFragment GetTextFragment()
        {
            return this.textFragment;
        }

        /// <summary>
        /// Gets or sets an instance of the <see cref="DraneZo.StructureTextState"/> class that stores additional formatting information
        /// </summary>
        public StructureTextState StructureTextState
        {
            get
            {
                // The state is created once on first read. With no setter, the element keeps this
                // single instance for its lifetime.
                if (this.structureTextState == null)
                {
                    this.structureTextState = new StructureTextState();
                }
                return this.structureTextState;
            }
        }

        /// <summary>
        /// Creates a new MCRElement with current text formatting properties 
        /// and inserts it into element list.
        /// </summary>
        /// <param name="text">The string of text.</param>
        public void SetText(string text)
        {
            // Each call creates another MCRElement from the current formatting, so repeated calls
            // add text rather than replace it.
            MCRElement mcrelement = ContentHelper.CreateMcrElement(this, text);
        }

        /// <summary>
        /// Adjusts position of element.
        /// </summary>
        public void AdjustPosition(PositionSettings positionSettings)
        {
            // Reading StructureTextState creates it if it is absent, so the adjuster always gets a
            // state object.
            PositionAdjuster.Adjust(StructureTextState, positionSettings);
        }

        /// <summary>
        /// This adds no checks beyond the base validation.
        /// </summary>
        internal override void ValidateElement()
        {
            base.ValidateElement();
        }
    }
}

using System;
using DraneZo.Text;
using DraneZo.Annotations;
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Defines generic class for Table header and cell elements
    /// </summary>
    public abstract class TableCellElement : TableChildElement, ITextElement, IAdjustPosition
    {

	    //Text styling and Markup:
        private Cell m_oCell;
        /// <summary>
        /// A cell that never sets a background keeps Color.Empty rather than a concrete colour.
        /// </summary>
        private Color m_cBackgroundColor = Color.Empty;
        private BorderInfo m_border;
        private bool m_noBorder;
        private MarginInfo m_margin;
        /// <summary>
        /// Cell defaults are left horizontal alignment, centred vertical alignment, word wrapping
        /// on, and a span of one column and one row.
        /// </summary>
        private HorizontalAlignment m_HorizontalAlignment = HorizontalAlignment.Left;
	    private DraneZo.Text.TextState m_DefaultCellTextState;
        private bool m_IsWordWrapped = true;
        private VerticalAlignment m_verticalAlignment = VerticalAlignment.Center;
        private DraneZo.Text.TextFragment m_textFragment;
        /// <summary>
        /// Span counts are stored as given. The setters do not reject zero or negative values.
        /// </summary>
        private int m_colSpan = 1;
        private int m_rowSpan = 1;


        /// <summary>
        /// Initializes a new instance of the <see cref="TableCellElement"/> class.
        /// </summary>
        /// <param name="document">Tagged PDF document</param>
        /// <param name="elementType">Element type</param>
        /// <param name="context">Context for build inherited objects</param>
        internal TableCellElement(DocumentBase document, StructureTypeStandard elementType, IDocumentNode context)
            : base(document, elementType, context)
        {
            // Only a cell built without a context gets its own text fragment. With a context,
            // m_textFragment stays null and GetTextFragment returns null.
            if (context == null)
                this.m_textFragment = new DraneZo.Text.TextFragment();
        }

        internal Cell GetCell()
        {
            return this.m_oCell;
        }

        /// <summary>
        /// Gets or sets table cell background color
        /// </summary>
        public Color BackgroundColor
        {
            get { return this.m_cBackgroundColor; }
            set { this.m_cBackgroundColor = value; }

        }


        /// <summary>
        /// Gets and sets borders of header or cell
        /// </summary>
        public BorderInfo Border
        {
            get { return this.m_border; }
            set { this.m_border = value; }
        }

        /// <summary>
        /// Gets or sets the IsNoBorder property to specify whether cell (header) doesn't have border.
        /// </summary>
        public bool IsNoBorder
        {
            get { return this.m_noBorder; }
            set { this.m_noBorder = value; }
        }

        /// <summary>
        /// Gets or sets margin info
        /// </summary>
        public MarginInfo Margin
        {
            get { return this.m_margin; }
            set { this.m_margin = value; }
        }
        /// <summary>
        /// Gets and sets table cell content horizontal alignment
        /// </summary>
        public HorizontalAlignment Alignment
        {
            get { return this.m_HorizontalAlignment; }
            set { this.m_HorizontalAlignment = value; }
        }

        /// <summary>
        /// Gets or sets table cell content text state info
        /// </summary>
        public DraneZo.Text.TextState DefaultCellTextState
        {
            get
            {
                // The text state is created on first read, so the getter never returns null.
                // Setting null makes the next read create a fresh, empty state.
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
        /// Gets or sets IsWordWrapped property that specifies whether to wrap words on breaking cell contents to the next line.
        /// </summary>
        public bool IsWordWrapped
        {
            get { return this.m_IsWordWrapped; }
            set { this.m_IsWordWrapped = value; }

        }

        /// <summary>
        /// Gets or sets VerticalAlignment property that specifies vertical alignment for cell content.
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            get { return this.m_verticalAlignment; }
            set { this.m_verticalAlignment = value; }
        }

        /// <summary>
        /// Gets or sets ColSpan property for this element.
        /// </summary>
        public int ColSpan
        {
            get { return m_colSpan; }
            set { m_colSpan = value; }
        }

        /// <summary>
        /// Gets or sets RowSpan property for this element.
        /// </summary>
        public int RowSpan
        {
            get { return m_rowSpan; }
            set { m_rowSpan = value; }
        }

        internal DraneZo.Text.TextFragment GetTextFragment()
        {
            return this.m_textFragment;
        }

        private StructureTextState structureTextState;
         /// <summary>
         /// Gets text state that can have markup style
         /// </summary>
        public StructureTextState StructureTextState
        {
            get
            {
                // The state is created once and then reused, so AdjustPosition and every caller
                // edit the same StructureTextState instance.
                if (structureTextState == null)
                {
                    this.structureTextState = new StructureTextState();
                }
                return this.structureTextState;
            }
        }

        /// <summary>
        /// Sets the text.
        /// </summary>
        /// <param name="text">The text.</param>
        public void SetText(string text)
        {
		    TextElementUtility.setElementText(this, text);
        }

        /// <summary>
        /// Adjusts the position.
        /// </summary>
        /// <param name="positionSettings">Object that represents necessary position</param>
        public void AdjustPosition(PositionSettings positionSettings)
        {
           // Reading StructureTextState here creates it if it has not been read yet, so position
           // settings are never applied to null.
           PositionUtility.adjustPosition(this.StructureTextState, positionSettings);
        }

        internal override void ResetBase()
        {
            base.ResetBase();
        }
    }
}

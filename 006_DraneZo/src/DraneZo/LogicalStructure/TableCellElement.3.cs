namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Base class for table cell logical elements, can contain MCR elements and - nested - table elements.
    /// </summary>
    public abstract class TableCellElement : TableChildElement, ITextElement, DraneZo.Tagged.IAdjustPosition
    {
        /// <summary>
        /// Color.Empty marks the background as unset.
        /// </summary>
        private Color backgroundColor = Color.Empty;
        private Cell cell;
        private BorderInfo border;
        private bool isNoBorder;
        private MarginInfo margin;
        private HorizontalAlignment alignment = HorizontalAlignment.Left;
        private DraneZo.Text.TextState defaultCellTextState;
        private bool isWordWrapped = true;
        private VerticalAlignment verticalAlignment = VerticalAlignment.Center;
        /// <summary>
        /// Spans default to one column and one row.
        /// </summary>
        private int colSpan = 1;
        private int rowSpan = 1;
        private StructureTextState structureTextState;
        private DraneZo.Text.TextFragment textFragment;


        /// <summary>
        /// A text fragment is created only when no node is given. When a node is passed,
        /// GetTextFragment returns null.
        /// </summary>
        internal TableCellElement(ElementContext parent, StructureTypeStandard structType, IDocumentObject node)
            : base(parent, structType, node)
        {
            if (node == null)
            {
                this.textFragment = new DraneZo.Text.TextFragment();
            }
        }

        internal Cell GetCell()
        {
            return this.cell;
        }

        /// <summary>
        /// Gets or sets the background color.
        /// </summary>
        /// <value>The color of the background. Default is <see cref="Color.Empty"/>, i.e. undefined.</value>
        public Color BackgroundColor
        {
            get { return this.backgroundColor; }
            set { this.backgroundColor = value; }
        }

        /// <summary>
        /// Gets or sets the border info, if not set no border is used.
        /// </summary>
        /// <value>The border info. Default is <c>null</c>, i.e. not set.</value>
        public BorderInfo Border
        {
            get { return this.border; }
            set { this.border = value; }
        }

        /// <summary>
        /// Gets or sets whether the cell has no border, this value overrules <see cref="TableCellElement.Border"/>. 
        /// </summary>
        /// <value><c>True</c> if it has no border; otherweise, <c>false</c>. Default is <c>false</c>.</value>
        public bool IsNoBorder
        {
            get { return this.isNoBorder; }
            set { this.isNoBorder = value; }
        }

        /// <summary>
        /// Gets or sets the margin information, if not set no margin is used.
        /// </summary>
        /// <value>The margin info. Default is <c>null</c>.</value>
        public MarginInfo Margin
        {
            get { return this.margin; }
            set { this.margin = value; }
        }

        /// <summary>
        /// Gets or sets the horizontal text alignment.
        /// </summary>
        /// <value>The text alignment. Default is <see cref="HorizontalAlignment.Left"/>.</value>
        public HorizontalAlignment Alignment
        {
            get { return this.alignment; }
            set { this.alignment = value; }
        }

        /// <summary>
        /// Gets or sets the text state used for this cell.
        /// </summary>
        /// <value>The text state.</value>
        public DraneZo.Text.TextState DefaultCellTextState
        {
            // Created on first read, so this getter never returns null. Setting null only makes
            // the next read create a fresh TextState.
            get { if (this.defaultCellTextState == null)
                    this.defaultCellTextState = new DraneZo.Text.TextState();
                return this.defaultCellTextState; }
            set { this.defaultCellTextState = value; }
        }

        /// <summary>
        /// Gets or sets whether the cell's content is word wrapped.
        /// </summary>
        /// <value><c>True</c> if the content is wrapped, <c>false</c> if not. Default is <c>true</c>.</value>
        public bool IsWordWrapped
        {
            get { return this.isWordWrapped; }
            set { this.isWordWrapped = value; }
        }

        /// <summary>
        /// Gets or sets the vertical text alignment.
        /// </summary>
        /// <value>The vertical alignment. Default is <see cref="VerticalAlignment.Center"/>.</value>
        public VerticalAlignment VerticalAlignment
        {
            get { return this.verticalAlignment; }
            set { this.verticalAlignment = value; }
        }

        /// <summary>
        /// Gets or sets the number of columns spanned by this cell.
        /// </summary>
        /// <value>An number >= 1. Default is 1.</value>
        public int ColSpan
        {
            get { return this.colSpan; }
            set { this.colSpan = value; }
        }

        /// <summary>
        /// Gets or sets the number of rows spanned by this cell.
        /// </summary>
        /// <value>An number >= 1. Default is 1.</value>
        public int RowSpan
        {
            get { return this.rowSpan; }
            set { this.rowSpan = value; }
        }

        /// <summary>
        /// Null when the element was constructed with a node, since the fragment is only made in
        /// the constructor's null-node branch.
        /// </summary>
        internal DraneZo.Text.TextFragment GetTextFragment()
        {
            return this.textFragment;
        }

        /// <summary>
        /// Gets the structure text state, i.e. parameters concerning the representation of the structure within the artifact pages.
        /// </summary>
        public StructureTextState StructureTextState
        {
            // Created on first read. With no setter, every adjustment made through this property
            // lands on the same instance.
            get { if (this.structureTextState == null)
                    this.structureTextState = new StructureTextState();
                return this.structureTextState; }
        }

        /// <summary>
        /// Defines the text to be used as replacement text of the element.
        /// </summary>
        /// <param name="text">A string, not <c>null</c></param>
        /// <remarks>Replacement text must not contain any formatting characters. See standard (14.7.2) for further details.</remarks>
        public void SetText(string text)
        {
            // The text is handed to MarkedContentFactory, which attaches it to this element as
            // replacement text.
            MarkedContentFactory.SetReplacementText(this, text);
        }

        /// <summary>
        /// Unlike TableElement, the settings are applied at once to the structure text state rather
        /// than stored. Reading StructureTextState here creates it if needed.
        /// </summary>
        public void AdjustPosition(DraneZo.Tagged.PositionSettings positionSettings)
        {
            TextPositionAdjuster.AdjustPosition(this.StructureTextState, positionSettings);
        }

        /// <inheritdoc />
        internal override void ResolveStructure()
        {
            base.ResolveStructure();
        }
    }
}

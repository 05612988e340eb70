namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents a Cell of the table (which can be included in Table element).
    /// </summary>
    public abstract class TableCellElement : TableChildElement, ITextElement
    {
        private Cell cell = null;
        private DraneZo.Text.TextState defaultCellTextState = null;
        private StructureTextState structureTextState = null;
        private DraneZo.Text.TextFragment textFragment = null;

        internal TableCellElement(ElementContext pdfLs, StructureTypeStandard type, ElementSource settings)
            : base(pdfLs, type, settings)
        {
            // The text fragment exists only for elements built without settings. Otherwise
            // GetTextFragment returns null, and callers must allow for that.
            if(settings==null)
                this.textFragment = new DraneZo.Text.TextFragment();
        }

        /// <summary>
        /// Gets PDF Cell entity.
        /// </summary>
        internal Cell GetCell() => cell;

        /// <summary>
        /// Gets or sets the background color of the cell.
        /// </summary>
        public Color BackgroundColor { get; set; } = Color.Empty;

        /// <summary>
        /// Gets or sets the border of the cell.
        /// </summary>
        public BorderInfo Border { get; set; } = null;

        /// <summary>
        /// Gets or sets the value, that determines whether the cell will have no border or as set in its border object.
        /// </summary>
        public bool IsNoBorder { get; set; } = false;

        /// <summary>
        /// Gets or sets the MarginInfo for Cell.
        /// </summary>
        public MarginInfo Margin { get; set; } = null;

        /// <summary>
        /// Gets or sets the horizontal alignment of contents in cell.
        /// </summary>
        public HorizontalAlignment Alignment { get; set; } = HorizontalAlignment.Left;

        /// <summary>
        /// Gets or sets the text style of cell.
        /// </summary>
        public DraneZo.Text.TextState DefaultCellTextState
        {
            get
            {
                // Created on first read, so the getter never returns null. Setting null only means
                // a fresh empty TextState on the next read.
                if (defaultCellTextState == null) defaultCellTextState = new DraneZo.Text.TextState();
                return defaultCellTextState;
            }
            set => defaultCellTextState = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the cell contents are automatically wrapped.
        /// </summary>
        public bool IsWordWrapped { get; set; } = true;

        /// <summary>
        /// Gets or sets the vertical alignment of cell contents.
        /// </summary>
        public VerticalAlignment VerticalAlignment { get; set; }
            = Pdf.VerticalAlignment.Center;

        /// <summary>
        /// Gets or sets the number of columns occupied by the current cell (simmilar to colspan attribute for 
        ///           table cell in html.) The defaut value is 1, which means that the cell occupies only one column. 
        ///           Notice, that the current cell is not splitted into number of cells, but the current cell occupies 
        ///           number of columns.
        ///           Please note, that in the case value 0 is entered the behavior will be the same, than 
        ///           default behavior (cell will occupy one column).
        /// </summary>
        public int ColSpan { get; set; } = 1;

        /// <summary>
        /// Gets or sets the number of rows occupied by the current cell (rowspan attribute for 
        ///           table cell in html). The default value is 1, which means that the cell occupies only one row.
        ///           Notice that the current row is not splitted into number of cells, but the current cell occupies 
        ///           number of rows.
        ///           Please note, that in the case value 0 is entered the behavior will be the same, than 
        ///           default behavior (cell will occupy one row).
        /// </summary>
        public int RowSpan { get; set; } = 1;

        internal DraneZo.Text.TextFragment GetTextFragment() => textFragment;

        /// <summary>
        /// Gets a StructureTextState that will be applied to text added to the cell.
        /// </summary>
        public StructureTextState StructureTextState
        {
            get
            {
                // There is no setter, so callers change this shared instance in place. It is
                // created on first read and never replaced.
                if (structureTextState == null) structureTextState = new StructureTextState();
                return structureTextState;
            }
        }

        /// <summary>
        /// Adds the text, that will be added to the current cell.
        /// </summary>
        /// <param name="text">Text of cell.</param>
        public void SetText(string text)
        {
            MarkedContentBuilder.fnuc(this, text);
        }

        internal override void LinkMarkedContent()
        {
            base.LinkMarkedContent();
        }
    }
}

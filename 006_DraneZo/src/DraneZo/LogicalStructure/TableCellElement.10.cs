/*
 * Holds the formatting of a table data cell in the logical structure tree as plain fields with
 * defaults: left horizontal and centre vertical alignment, word wrapping on, and a span of one
 * column and one row. A cell built without a source node gets its own text fragment, while one
 * read from an existing node does not. Both text state objects are created lazily on first read,
 * so their getters never return null. Text enters as marked content through SetText, and position
 * changes are applied to the structure text state.
 */
using DraneZo.Forms;
using DraneZo.Tagged;
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
    /// <summary> Logical structure element TD (table data) </summary>
    public abstract class TableCellElement : TableChildElement, ITextElement, IAdjustPosition
    {
        private Cell m_tableCell;
        private BorderInfo m_border;
        private Color m_backgroundColor = Color.Empty;
        private bool m_isNoBorder;
        private MarginInfo m_margin;
        private DraneZo.Text.TextState m_defaultCellTextState;
        private StructureTextState m_structureTextState;
        private HorizontalAlignment m_alignment = HorizontalAlignment.Left;
        private TextFragment m_textFragment;
        private bool m_wordWrapped = true;
        private VerticalAlignment m_verticalAlignment = DraneZo.VerticalAlignment.Center;
        private int m_colSpan = 1;
        private int m_rowSpan = 1;

        internal TableCellElement(Document2 doc, StructureTypeStandard structureType, IPdfNode xml)
            : base(doc, structureType, xml)
        {
            // Only a newly created cell, with no node read from the file, gets a text fragment;
            // for a parsed cell GetTextFragment returns null.
            if (xml == null)
            {
                m_textFragment = new TextFragment();
            }
        }

        internal Cell GetCell()
        {
            return m_tableCell;
        }

        /// <summary> Cell background color </summary>
        public Color BackgroundColor
        {
            get { return m_backgroundColor; }
            set { m_backgroundColor = value; }
        }

        /// <summary> Cell border </summary>
        public BorderInfo Border
        {
            get { return m_border; }
            set { m_border = value; }
        }

        /// <summary> Cell is no borders flag </summary>
        public bool IsNoBorder
        {
            get { return m_isNoBorder; }
            set { m_isNoBorder = value; }
        }

        /// <summary> Cell margin info </summary>
        public MarginInfo Margin
        {
            get { return m_margin; }
            set { m_margin = value; }
        }

        /// <summary> Cell content horizontal alignment </summary>
        public HorizontalAlignment Alignment
        {
            get { return m_alignment; }
            set { m_alignment = value; }
        }

        /// <summary> Default cell text state </summary>
        public DraneZo.Text.TextState DefaultCellTextState
        {
            get
            {
                // Built on first read, so the getter never yields null; assigning null only makes
                // the next read create a fresh default state.
                if (m_defaultCellTextState == null)
                {
                    m_defaultCellTextState = new DraneZo.Text.TextState();
                }
                return m_defaultCellTextState;
            }
            set { m_defaultCellTextState = value; }
        }

        /// <summary> Is word wrapped flag </summary>
        public bool IsWordWrapped
        {
            get { return m_wordWrapped; }
            set { m_wordWrapped = value; }
        }

        /// <summary> Vertical alignment </summary>
        public VerticalAlignment VerticalAlignment
        {
            get { return m_verticalAlignment; }
            set { m_verticalAlignment = value; }
        }

        /// <summary> Column span </summary>
        public int ColSpan
        {
            get { return m_colSpan; }
            set { m_colSpan = value; }
        }

        /// <summary> Row span </summary>
        public int RowSpan
        {
            get { return m_rowSpan; }
            set { m_rowSpan = value; }
        }

        internal TextFragment GetTextFragment()
        {
            return m_textFragment;
        }

        /// <summary> Structure text state </summary>
        public StructureTextState StructureTextState
        {
            get 
            {
                // There is no setter, so this one lazily built instance is the state that
                // AdjustPosition changes and that every reader of the property sees.
                if (m_structureTextState == null)
                {
                    m_structureTextState = new StructureTextState();
                }
                return m_structureTextState; 
            }
        }

        /// <summary> Sets cell text </summary>
        public void SetText(string text)
        {
            // The cell itself is passed as the owner, so the created marked content belongs to
            // this element and nothing is stored in a field here.
            ContentCounter.CreateMarkedContent(this, text);
        }

        public void AdjustPosition(PositionSettings positionSettings)
        {
            // Reading the property rather than the field creates the structure text state if
            // needed, so the adjuster never receives null.
            PositionAdjuster.Adjust(this.StructureTextState, positionSettings);
        }

        internal override void ResolveMarkedContent()
        {
            base.ResolveMarkedContent();
        }
    }
}

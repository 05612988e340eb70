using DraneZo.Forms;

namespace DraneZo.LogicalStructure
{
    /// <summary> Logical element TR (table row) </summary>
    public sealed class TableTRElement : TableChildElement
    {
        private Row m_tableRow;
        /// <summary>
        /// Color.Empty stands for no row background.
        /// </summary>
        private Color m_backgroundColor = Color.Empty;
        private BorderInfo m_border;
        private BorderInfo m_defaultCellBorder;
        /// <summary>
        /// Both heights start at 0 and are not checked; negative values are stored as given.
        /// </summary>
        private double m_minRowHeight;
        private double m_fixedRowHeight;
        private bool m_isInNewPage;
        private bool m_isRowBroken;
        private DraneZo.Text.TextState m_defaultCellTextState;
        private MarginInfo m_defaultCellPadding;
        /// <summary>
        /// Has no initialiser, so it starts at the enum's zero value, whereas cells start at
        /// Center.
        /// </summary>
        private VerticalAlignment m_verticalAlignment;

        /// <summary>
        /// The constructor creates no backing Row, whatever node is given.
        /// </summary>
        internal TableTRElement(Document2 doc, IPdfNode xml)
            : base(doc, StructureTypeStandard.TR, xml)
        {
        }

        internal Row GetRow()
        {
            return m_tableRow;
        }

        /// <summary> Row background color </summary>
        public Color BackgroundColor
        {
            get { return m_backgroundColor; }
            set { m_backgroundColor = value; }
        }

        /// <summary> Row border </summary>
        public BorderInfo Border
        {
            get { return m_border; }
            set { m_border = value; }
        }

        /// <summary> Default cell border </summary>
        public BorderInfo DefaultCellBorder
        {
            get { return m_defaultCellBorder; }
            set { m_defaultCellBorder = value; }
        }

        /// <summary> Minimal row height </summary>
        public double MinRowHeight
        {
            get { return m_minRowHeight; }
            set { m_minRowHeight = value; }
        }

        /// <summary> Fixed row height </summary>
        public double FixedRowHeight
        {
            get { return m_fixedRowHeight; }
            set { m_fixedRowHeight = value; }
        }

        /// <summary> Is in new page flag </summary>
        public bool IsInNewPage
        {
            get { return m_isInNewPage; }
            set { m_isInNewPage = value; }
        }

        /// <summary> Is row broken </summary>
        public bool IsRowBroken
        {
            get { return m_isRowBroken; }
            set { m_isRowBroken = value; }
        }

        /// <summary> Default cell text state </summary>
        public DraneZo.Text.TextState DefaultCellTextState
        {
            // Created on first read; reading it alone makes the state non-null.
            get 
            {
                if (m_defaultCellTextState == null)
                {
                    m_defaultCellTextState = new DraneZo.Text.TextState();
                }
                return m_defaultCellTextState; 
            }
            set { m_defaultCellTextState = value; }
        }

        /// <summary> Default cell padding </summary>
        public MarginInfo DefaultCellPadding
        {
            get { return m_defaultCellPadding; }
            set { m_defaultCellPadding = value; }
        }

        /// <summary> Vertical alignment </summary>
        public VerticalAlignment VerticalAlignment
        {
            get { return m_verticalAlignment; }
            set { m_verticalAlignment = value; }
        }

        /// <summary> Create table header cell </summary>
        /// <returns>Created cell</returns>
        public TableTHElement CreateTH()
        {
            // Header and data cells can be mixed in one row, each appended after the cells already
            // there.
            TableTHElement element = GetTaggedContent().CreateTableTHElement();
            return this.AppendChild(element, true) as TableTHElement;
        }

        /// <summary> Create table data cell </summary>
        /// <returns>Created cell</returns>
        public TableTDElement CreateTD()
        {
            TableTDElement element = GetTaggedContent().CreateTableTDElement();
            return this.AppendChild(element, true) as TableTDElement;
        }
    }
}

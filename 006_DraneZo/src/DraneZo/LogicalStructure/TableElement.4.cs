/*
 * Collects table settings in plain fields and, for a table created without a source node, copies
 * them onto a layout Table when ApplyToTable runs. That method then places the table on the
 * current page and registers it in the page's structure parent map. ResolveMarkedContent later
 * registers the table's descendant marked content references under the table element. Position
 * settings are only stored by AdjustPosition and take effect at ApplyToTable, so that call order
 * matters. Header, body and footer children are created through the tagged content factory and
 * appended to this element.
 */
using DraneZo.Forms;
using DraneZo.Tagged;
using DraneZo.Text;

using S = DraneZo.LogicalStructure.StructureTypeStandard;

namespace DraneZo.LogicalStructure
{
    /// <summary> Logical element TABLE </summary>
    public sealed class TableElement : BLSElement, IAdjustPosition
    {
        /// <summary>
        /// Set only when the element is built without a source node; while it is null, ApplyToTable
        /// and ResolveMarkedContent skip all their table work and only call the base.
        /// </summary>
        private Table m_table;
        /// <summary>
        /// Color.Empty means "not set": ApplyToTable leaves the table's own background untouched
        /// while this value is held.
        /// </summary>
        private Color m_backgroundColor = Color.Empty;
        private BorderInfo m_border;
        private HorizontalAlignment m_alignment = HorizontalAlignment.Left;
        private BorderCornerStyle m_cornerStyle;
        private TableBroken m_broken;
        private ColumnAdjustment m_columnAdjustment;
        private string m_columnWidths;
        private BorderInfo m_defaultCellBorder;
        private MarginInfo m_defaultCellPadding;
        private DraneZo.Text.TextState m_defaultCellTextState;
        private string m_defaultColumnWidth = "1/10";
        private bool m_isBroken = true;
        private bool m_isBordersIncluded;
        private float m_left;
        private float m_top;
        private int m_repeatingColumnsCount;
        private int m_repeatingRowsCount;
        private DraneZo.Text.TextState m_repeatingRowsStyle;
        /// <summary>
        /// Filled only by AdjustPosition and read only in ApplyToTable, so settings supplied after
        /// that point never reach the table.
        /// </summary>
        private PositionSettings m_positionSettings;

        internal TableElement(Document2 doc, IPdfNode xml)
            : base(doc, S.Table, xml, AttributeOwnerStandard.Table)
        {
            if (xml == null)
            {
                m_table = new Table();
            }
        }

        internal Table GetTable()
        {
            return m_table;
        }

        /// <summary> Background color </summary>
        public Color BackgroundColor
        {
            get { return m_backgroundColor; }
            set { m_backgroundColor = value; }
        }

        /// <summary> Border </summary>
        public BorderInfo Border
        {
            get { return m_border; }
            set { m_border = value; }
        }

        /// <summary> Horizontal aligment </summary>
        public HorizontalAlignment Alignment
        {
            get { return m_alignment; }
            set { m_alignment = value; }
        }

        /// <summary> Corner style </summary>
        public BorderCornerStyle CornerStyle
        {
            get { return m_cornerStyle; }
            set { m_cornerStyle = value; }
        }

        /// <summary> Broken options. Allows to broke table across the columns and pages </summary>
        public TableBroken Broken
        {
            get { return m_broken; }
            set { m_broken = value; }
        }

        /// <summary> Column adjustment </summary>
        public ColumnAdjustment ColumnAdjustment
        {
            get { return m_columnAdjustment; }
            set { m_columnAdjustment = value; }
        }

        /// <summary> Column widths </summary>
        public string ColumnWidths
        {
            get { return m_columnWidths; }
            set { m_columnWidths = value; }
        }

        /// <summary> Default cell border </summary>
        public BorderInfo DefaultCellBorder
        {
            get { return m_defaultCellBorder; }
            set { m_defaultCellBorder = value; }
        }

        /// <summary> Default cell padding </summary>
        public MarginInfo DefaultCellPadding
        {
            get { return m_defaultCellPadding; }
            set { m_defaultCellPadding = value; }
        }

        /// <summary> Defualt cell text state </summary>
        public DraneZo.Text.TextState DefaultCellTextState
        {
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

        /// <summary> Default cell width </summary>
        public string DefaultColumnWidth
        {
            get { return m_defaultColumnWidth; }
            set { m_defaultColumnWidth = value; }
        }

        /// <summary> Broken table </summary>
        public bool IsBroken
        {
            get { return m_isBroken; }
            set { m_isBroken = value; }
        }

        /// <summary> Brodered table </summary>
        public bool IsBordersIncluded
        {
            get { return m_isBordersIncluded; }
            set { m_isBordersIncluded = value; }
        }

        /// <summary> Left coordinate </summary>
        public float Left
        {
            get { return m_left; }
            set { m_left = value; }
        }

        /// <summary> Top coordinate </summary>
        public float Top
        {
            get { return m_top; }
            set { m_top = value; }
        }

        /// <summary> Repeating columns count </summary>
        public int RepeatingColumnsCount
        {
            get { return m_repeatingColumnsCount; }
            set { m_repeatingColumnsCount = value; }
        }

        /// <summary> Repeating rows count </summary>
        public int RepeatingRowsCount
        {
            get { return m_repeatingRowsCount; }
            set { m_repeatingRowsCount = value; }
        }

        /// <summary> Repeated rows style </summary>
        public DraneZo.Text.TextState RepeatingRowsStyle
        {
            get { return m_repeatingRowsStyle; }
            set { m_repeatingRowsStyle = value; }
        }

        internal override void ApplyToTable()
        {
            if (m_table != null)
            {
                // Optional values are copied only when set (a non-empty color, a non-null object
                // or a non-empty string), so unset fields keep the table's own values; value-type
                // settings such as alignment, flags, coordinates and counts are always copied,
                // even at their defaults.
                if (m_backgroundColor != Color.Empty)
                {
                    m_table.BackgroundColor = m_backgroundColor;
                }
                if (m_border != null)
                {
                    m_table.Border = m_border;
                }
                m_table.Alignment = m_alignment;
                m_table.CornerStyle = m_cornerStyle;
                m_table.Broken = m_broken;
                m_table.ColumnAdjustment = m_columnAdjustment;
                if (!string.IsNullOrEmpty(m_columnWidths))
                {
                    m_table.ColumnWidths = m_columnWidths;
                }
                if (m_defaultCellBorder != null)
                {
                    m_table.DefaultCellBorder = m_defaultCellBorder;
                }
                if (m_defaultCellPadding != null)
                {
                    m_table.DefaultCellPadding = m_defaultCellPadding;
                }
                if (m_defaultCellTextState != null)
                {
                    m_table.DefaultCellTextState = m_defaultCellTextState;
                }
                if (!string.IsNullOrEmpty(m_defaultColumnWidth))
                {
                    m_table.DefaultColumnWidth = m_defaultColumnWidth;
                }
                m_table.IsBroken = m_isBroken;
                m_table.IsBordersIncluded = m_isBordersIncluded;
                m_table.Left = m_left;
                m_table.Top = m_top;
                m_table.RepeatingColumnsCount = m_repeatingColumnsCount;
                m_table.RepeatingRowsCount = m_repeatingRowsCount;
                if (m_repeatingRowsStyle != null)
                {
                    m_table.RepeatingRowsStyle = m_repeatingRowsStyle;
                }
                // Without AdjustPosition these placement properties are left as the table has
                // them; with it, all seven are overwritten together from the stored settings.
                if (m_positionSettings != null)
                {
                    m_table.HorizontalAlignment = m_positionSettings.HorizontalAlignment;
                    m_table.Margin = m_positionSettings.Margin;
                    m_table.VerticalAlignment = m_positionSettings.VerticalAlignment;
                    m_table.IsFirstParagraphInColumn = m_positionSettings.IsFirstParagraphInColumn;
                    m_table.IsKeptWithNext = m_positionSettings.IsKeptWithNext;
                    m_table.IsInNewPage = m_positionSettings.IsInNewPage;
                    m_table.IsInLineParagraph = m_positionSettings.IsInLineParagraph;
                }
                // The table is added to the current page's paragraphs only after every property is
                // set, then given the page state, an id resolved from this element's node, and an
                // entry in the structure parent map.
                GetRootElement().GetPageInfo().GetPage().Paragraphs.Add(m_table);
                m_table.SetState(GetRootElement().GetPageInfo().GetState());
                m_table.SetNewId(ReferenceResolver.Resolve(GetNode(), null));
                GetRootElement().GetPageInfo().AddToStructParentMap(m_table.GetStructureTreeObject());
            }
            // The base call runs whether or not a table exists, so a parsed element still passes
            // through the base logic.
            base.ApplyToTable();
        }

        internal override void ResolveMarkedContent()
        {
            if (m_table != null)
            {
                // Starts at -1 so the first reference that has a structure tree object is
                // registered, unless its number is itself -1.
                int curNumber = -1;
                // The true argument makes the search include descendants; references without a
                // structure tree object are skipped and do not change curNumber.
                foreach (MCRElement mcr in this.FindElements<MCRElement>(true))
                {
                    if (mcr.GetStructureTreeObject() == null) continue;
                    
                    // A map entry is added only when the number differs from the last registered
                    // one, so numbers 3, 3, 5, 3 register 3, then 5, then 3 again; only adjacent
                    // repeats are merged.
                    if (mcr.GetStructureTreeObject().Number != curNumber)
                    {
                        GetRootElement().GetPageInfo().AddToStructParentMap(mcr.GetStructureTreeObject(), this);
                        curNumber = mcr.GetStructureTreeObject().Number;
                    }
                }
            }
            base.ResolveMarkedContent();
        }

        /// <summary> Create table header </summary>
        /// <returns>Created header</returns>
        public TableTHeadElement CreateTHead()
        {
            // The factory builds the element and AppendChild attaches it; the cast uses "as", so a
            // result of another type comes back as null instead of throwing.
            TableTHeadElement element = GetTaggedContent().CreateTableTHeadElement();
            return this.AppendChild(element, true) as TableTHeadElement;
        }

        /// <summary> Create table body </summary>
        /// <returns>Created body</returns>
        public TableTBodyElement CreateTBody()
        {
            TableTBodyElement element = GetTaggedContent().CreateTableTBodyElement();
            return this.AppendChild(element, true) as TableTBodyElement;
        }

        /// <summary> Create table footer </summary>
        /// <returns>Created footer</returns>
        public TableTFootElement CreateTFoot()
        {
            TableTFootElement element = GetTaggedContent().CreateTableTFootElement();
            return this.AppendChild(element, true) as TableTFootElement;
        }

        /// <inheritdoc />
        public void AdjustPosition(PositionSettings positionSettings)
        {
            // Only stores the settings; they reach the table in ApplyToTable, so this must be
            // called before it. A later call replaces the earlier settings as a whole.
            m_positionSettings = positionSettings;
        }
    }
}

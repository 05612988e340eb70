using DraneZo.Text;
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure;

/// <summary>
/// Base class for Table's cell
/// </summary>
public abstract class TableCellElement : TableChildElement, ITextElement, DraneZo.Tagged.IAdjustPosition
{
    private BorderInfo m_border;
    /// <summary>
    /// Gets or sets border for StructElement's cell
    /// </summary>
    public BorderInfo Border
    {
        get { return m_border; }
        set 
        {
            m_border = value;
        }
    }

    /// <summary>
    /// Returns True only in the case of cell have not any border. Otherwise - False.
    /// </summary>
    private bool m_isNoBorder = false;
    /// <summary>
    /// Returns True only in the case of cell have not any border. Otherwise - False.
    /// </summary>
    public bool IsNoBorder
    {
        get { return m_isNoBorder; }
        set { m_isNoBorder = value; }
    }

    private Cell m_cell = null;
    internal Cell GetCell()
    {
        return this.m_cell;
    }

    /// <summary>
    /// Color property
    /// </summary>
    private Color m_backgroundColor = Color.Empty;
    /// <summary>
    /// Gets or sets the color. Property added for SimpleTableElement only.
    /// You can specify background color.
    /// </summary>
    public Color BackgroundColor
    {
        get { return m_backgroundColor; }
        set { m_backgroundColor = value; }
    }

    /// <summary>
    /// Property for internal use only.<br/>
    /// For internal use.
    /// </summary>
    private MarginInfo m_margin;
    /// <summary>
    /// Gets or sets the margins of the object.
    /// </summary>
    public MarginInfo Margin
    {
        get { return m_margin; }
        set { m_margin = value; }
    }

    private HorizontalAlignment m_alignment = HorizontalAlignment.Left;
    /// <summary>
    /// Gets or sets column alignment. 
    /// Default is Left. Added for SimpleTableElement only.
    /// </summary>
    public HorizontalAlignment Alignment
    {
        get { return m_alignment; }
        set { m_alignment = value; }
    }

    private DraneZo.Text.TextState m_cellTextState;
    public DraneZo.Text.TextState DefaultCellTextState
    {
        // Created on first read. Assigning null makes the next read build a fresh default
        // TextState, so the getter never returns null.
        get { if (m_cellTextState == null) { m_cellTextState = new DraneZo.Text.TextState(); } return m_cellTextState; }
        set { m_cellTextState = value; }
    }

    private bool m_isWordWrapped = true;
    /// <summary>
    /// Gets or sets whether the text within the cell is wrapped. Added for SimpleTableElement only.
    /// </summary>
    public bool IsWordWrapped
    {
        get { return m_isWordWrapped; }
        set { m_isWordWrapped = value; }
    }

    private StructureTextState m_structureTextState;
    private TextFragment m_textFragment;

    internal TextFragment GetTextFragment()
    {
        return this.m_textFragment;
    }

    /// <summary>
    /// There is no setter. The instance is created once on first read and reused, so AdjustPosition
    /// writes into the same state that callers see.
    /// </summary>
    public StructureTextState StructureTextState
    {
        get
        { if (m_structureTextState == null) { m_structureTextState = new StructureTextState(); } return m_structureTextState; }
    }
    /// <summary>
    /// Content is vertically centred by default, while horizontal alignment defaults to Left.
    /// </summary>
    private VerticalAlignment m_verticalAlignment = DraneZo.VerticalAlignment.Center;
    /// <summary>
    /// Gets or sets vertical alignment of cell content
    /// </summary>
    public VerticalAlignment VerticalAlignment
    {
        get { return m_verticalAlignment; }
        set 
        { 
            m_verticalAlignment = value; 
        }
    }
    /// <summary>
    /// Spans start at 1. Neither setter checks its range, so zero or negative values are stored as
    /// given.
    /// </summary>
    private int m_columnSpan = 1;
    /// <summary>
    /// Gets or sets column span of cell
    /// </summary>
    public int ColSpan
    {
        get { return m_columnSpan; }
        set 
        { 
            m_columnSpan = value; 
        }
    }

    private int m_rowSpan = 1;
    /// <summary>
    /// Gets or sets row span of cell
    /// </summary>
    public int RowSpan
    {
        get { return m_rowSpan; }
        set 
        { 
            m_rowSpan = value; 
        }
    }

    /// <summary>
    /// The text fragment exists only when no target page is given; otherwise GetTextFragment
    /// returns null.
    /// </summary>
    internal TableCellElement( StructureParent parentNode, StructureTypeStandard structureType, PdfObject targetPage) : base(parentNode, structureType, targetPage)
    {
        if (targetPage == null)
        {
            m_textFragment = new TextFragment();
        }
    }

    public void SetText(string text)
    {
        MarkedContentBuilder.AppendText(this, text);        
    }

    /// <summary>
    /// Reading StructureTextState here creates it if needed, so the position is always applied to a
    /// real instance.
    /// </summary>
    public void AdjustPosition(DraneZo.Tagged.PositionSettings positionSettings)
    {
        PositionAdjuster.SetFirstPositionTextElement(this.StructureTextState, positionSettings);
    
    }

    /// <summary>
    /// Only the base state is reset. Border, margin, spans, alignment and colour keep their values.
    /// </summary>
    internal override void Reset()
    {
        base.Reset();
    }
}

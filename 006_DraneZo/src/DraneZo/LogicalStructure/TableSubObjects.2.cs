/*
 * Abstract table cell element that stores the cell's layout settings (background, border, margin,
 * alignment, spans, wrapping) as plain read/write fields with defaults. Its text-state objects are
 * created lazily on first read. A cell built without a DOM node starts with an empty text
 * fragment, which GetFragment returns. SetText hands the text to MarkedContentFactory, and
 * AdjustPosition passes the cell's StructureTextState to PositionAdjuster.
 */
using DraneZo.Tagged;
using DraneZo.Text;

namespace DraneZo.LogicalStructure { public abstract class TableCellElement : TableChildElement, ITextElement, DraneZo.Tagged.IAdjustPosition
{
    /// <summary>
    /// Defaults: empty background, left and centred alignment, word wrap on, and both spans 1.
    /// </summary>
    private Cell cell; private Color backgroundColor = Color.Empty; private BorderInfo border; private bool isNoBorder; private MarginInfo margin; private HorizontalAlignment alignment = HorizontalAlignment.Left; private DraneZo.Text.TextState defaultCellTextState; private bool isWordWrapped = true; private VerticalAlignment verticalAlignment = DraneZo.VerticalAlignment.Center; private int colSpan = 1; private int rowSpan = 1; private StructureTextState structureTextState; private DraneZo.Text.TextFragment textFragment;
    /// <summary>
    /// The text fragment is created only when there is no node; with a node, GetFragment returns
    /// null.
    /// </summary>
    internal TableCellElement(ElementContainer container, StructureTypeStandard structureType, IDomNode node) : base(container, structureType, node) { if (node == null) { textFragment = new DraneZo.Text.TextFragment(); } }
    internal Cell GetCell() { return cell; }
    public Color BackgroundColor { get { return backgroundColor; } set { backgroundColor = value; } }
    public BorderInfo Border { get { return border; } set { border = value; } }
    public bool IsNoBorder { get { return isNoBorder; } set { isNoBorder = value; } }
    public MarginInfo Margin { get { return margin; } set { margin = value; } }
    public HorizontalAlignment Alignment { get { return alignment; } set { alignment = value; } }
    /// <summary>
    /// Created on first read, so setting it to null makes the next read return a fresh TextState.
    /// </summary>
    public DraneZo.Text.TextState DefaultCellTextState { get { if (defaultCellTextState == null) { defaultCellTextState = new DraneZo.Text.TextState(); } return defaultCellTextState; } set { defaultCellTextState = value; } }
    public bool IsWordWrapped { get { return isWordWrapped; } set { isWordWrapped = value; } }
    public VerticalAlignment VerticalAlignment { get { return verticalAlignment; } set { verticalAlignment = value; } }
    /// <summary>
    /// Stored as given, with no range check, so zero or negative spans pass through.
    /// </summary>
    public int ColSpan { get { return colSpan; } set { colSpan = value; } }
    public int RowSpan { get { return rowSpan; } set { rowSpan = value; } }
    internal DraneZo.Text.TextFragment GetFragment() { return textFragment; }
    /// <summary>
    /// Read-only: it is created once on first access and then reused, including by AdjustPosition.
    /// </summary>
    public StructureTextState StructureTextState { get { if (structureTextState == null) { structureTextState = new StructureTextState(); } return structureTextState; } }
    public void SetText(string text) { MarkedContentFactory.CreateText(this, text); }
    public void AdjustPosition(DraneZo.Tagged.PositionSettings positionSettings) { PositionAdjuster.Adjust(StructureTextState, positionSettings); }
    internal override void InitializeBase() { base.InitializeBase(); }
}
}

/*
 * Holds the settings of one tagged table row: background, border, default cell border, padding and
 * text state, row heights, page-break flags and vertical alignment, each kept in a field behind a
 * property. CreateTH and CreateTD get a new cell from the factory returned by hgga, append it to
 * this row with AppendChild, and return it cast to the requested cell type.
 */
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
  /// <summary>
  /// The TableTRElement class that define the table row.
  /// </summary>
  public sealed class TableTRElement : TableChildElement
  {
    private Row row;
    private Color backgroundColor = Color.Empty;
    private BorderInfo border = null;
    private BorderInfo defaultCellBorder = null;
    /// <summary>
    /// Both heights start at 0.0, and their setters accept any value unchecked.
    /// </summary>
    private double minRowHeight = 0.0;
    private double fixedRowHeight = 0.0;
    private bool isInNewPage = false;
    private bool isRowBroken = false;
    private DraneZo.Text.TextState defaultCellTextState = null;
    private MarginInfo defaultCellPadding = null;
    /// <summary>
    /// This has no initializer, so it holds the enum's zero value until set.
    /// </summary>
    private VerticalAlignment verticalAlignment;

    /// <summary>
    /// The structure type is always TR, so a caller cannot create a row of another type.
    /// </summary>
    internal TableTRElement(StructureTree page, INode3 parent)
      : base(page, StructureTypeStandard.TR, parent)
    {
    }

    internal Row GetRow() => this.row;

    public Color BackgroundColor
    {
      get => this.backgroundColor;
      set => this.backgroundColor = value;
    }

    public BorderInfo Border
    {
      get => this.border;
      set => this.border = value;
    }

    public BorderInfo DefaultCellBorder
    {
      get => this.defaultCellBorder;
      set => this.defaultCellBorder = value;
    }

    public double MinRowHeight
    {
      get => this.minRowHeight;
      set => this.minRowHeight = value;
    }

    public double FixedRowHeight
    {
      get => this.fixedRowHeight;
      set => this.fixedRowHeight = value;
    }

    public bool IsInNewPage
    {
      get => this.isInNewPage;
      set => this.isInNewPage = value;
    }

    public bool IsRowBroken
    {
      get => this.isRowBroken;
      set => this.isRowBroken = value;
    }

    public DraneZo.Text.TextState DefaultCellTextState
    {
      get
      {
        // The object is created on first read, so the getter never returns null, even after null
        // has been assigned.
        if (this.defaultCellTextState == null)
          this.defaultCellTextState = new DraneZo.Text.TextState();
        return this.defaultCellTextState;
      }
      set => this.defaultCellTextState = value;
    }

    public MarginInfo DefaultCellPadding
    {
      get => this.defaultCellPadding;
      set => this.defaultCellPadding = value;
    }

    public VerticalAlignment VerticalAlignment
    {
      get => this.verticalAlignment;
      set => this.verticalAlignment = value;
    }

    /// <summary>
    /// The `as` cast returns null rather than throwing if AppendChild returns an object of another
    /// type.
    /// </summary>
    public TableTHElement CreateTH() => this.AppendChild(this.hgga().CreateTableTHElement(), true) as TableTHElement;

    public TableTDElement CreateTD() => this.AppendChild(this.hgga().CreateTableTDElement(), true) as TableTDElement;
  }
}

/*
 * Holds the settings of one tagged table cell: background, border, margin, alignment, word wrap,
 * spans and two text states, each kept in a field behind a property. Both text-state objects are
 * created the first time they are read, so callers can configure them without creating them first.
 * SetText passes the cell itself and the text to MarkedContentFactory.clib. AdjustPosition passes
 * the cell's StructureTextState and the given settings to PositionAdjuster.gsoi. A content
 * fragment exists only for cells built without a parent.
 */
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
  /// <summary>
  /// The TableCellElement class defines table cell.
  /// </summary>
  public abstract class TableCellElement : TableChildElement, ITextElement, DraneZo.Tagged.IAdjustPosition
  {
    private Cell cell;
    /// <summary>
    /// Starts as Color.Empty until BackgroundColor is set.
    /// </summary>
    private Color backgroundColor = Color.Empty;
    private BorderInfo border = null;
    private bool isNoBorder = false;
    private MarginInfo margin = null;
    private HorizontalAlignment alignment = HorizontalAlignment.Left;
    private DraneZo.Text.TextState defaultCellTextState = null;
    private bool isWordWrapped = true;
    /// <summary>
    /// The defaults are vertical Center and horizontal Left (set above), and word wrap starts on.
    /// </summary>
    private VerticalAlignment verticalAlignment = VerticalAlignment.Center;
    /// <summary>
    /// Both spans start at 1, and their setters do no checks, so 0 or negative values are stored as
    /// given.
    /// </summary>
    private int colSpan = 1;
    private int rowSpan = 1;
    private StructureTextState structureTextState = null;
    private TextFragment contentFragment = null;

    internal TableCellElement(StructureTree page, StructureTypeStandard type, INode3 parent)
      : base(page, type, parent)
    {
      // A fragment is created only for a parentless cell; for any other cell GetContentFragment
      // returns null.
      if (parent == null)
        this.contentFragment = new TextFragment();
    }

    internal Cell GetLayoutCell()
    {
      return this.cell;
    }

    public Color BackgroundColor
    {
      get
      {
        return this.backgroundColor;
      }
      set
      {
        this.backgroundColor = value;
      }
    }

    public BorderInfo Border
    {
      get
      {
        return this.border;
      }
      set
      {
        this.border = value;
      }
    }

    public bool IsNoBorder
    {
      get
      {
        return this.isNoBorder;
      }
      set
      {
        this.isNoBorder = value;
      }
    }

    public MarginInfo Margin
    {
      get
      {
        return this.margin;
      }
      set
      {
        this.margin = value;
      }
    }

    public HorizontalAlignment Alignment
    {
      get
      {
        return this.alignment;
      }
      set
      {
        this.alignment = value;
      }
    }

    public DraneZo.Text.TextState DefaultCellTextState
    {
      get
      {
        // The getter never returns null: a null field, whether unset or set to null, is replaced
        // by a new TextState on the next read.
        if (this.defaultCellTextState == null)
          this.defaultCellTextState = new DraneZo.Text.TextState();
        return this.defaultCellTextState;
      }
      set
      {
        this.defaultCellTextState = value;
      }
    }

    public bool IsWordWrapped
    {
      get
      {
        return this.isWordWrapped;
      }
      set
      {
        this.isWordWrapped = value;
      }
    }

    public VerticalAlignment VerticalAlignment
    {
      get
      {
        return this.verticalAlignment;
      }
      set
      {
        this.verticalAlignment = value;
      }
    }

    public int ColSpan
    {
      get
      {
        return this.colSpan;
      }
      set
      {
        this.colSpan = value;
      }
    }

    public int RowSpan
    {
      get
      {
        return this.rowSpan;
      }
      set
      {
        this.rowSpan = value;
      }
    }

    internal TextFragment GetContentFragment()
    {
      return this.contentFragment;
    }

    /// <summary>
    /// Gets text state that will be applied to the TextFragment or StructureTextState when those will be created.
    /// </summary>
    public StructureTextState StructureTextState
    {
      get
      {
        // There is no setter, so the object created on first read is kept and reused, and settings
        // made through it stay on this cell.
        if (this.structureTextState == null)
          this.structureTextState = new StructureTextState();
        return this.structureTextState;
      }
    }

    public void SetText(string text)
    {
      MCRElement element = MarkedContentFactory.clib(this, text);
    }

    /// <summary>Adjusts the position of the structure element</summary>
    /// <param name="positionSettings">Position settings.</param>
    public void AdjustPosition(DraneZo.Tagged.PositionSettings positionSettings)
    {
      // This reads the property rather than the field, so the text state exists before gsoi
      // receives it.
      PositionAdjuster.gsoi(this.StructureTextState, positionSettings);
    }

    internal override void __ndddef044e344c225c88f74cc()
    {
      // Adds no behaviour and only forwards to the base implementation.
      base.__ndddef044e344c225c88f74cc();
    }
  }
}

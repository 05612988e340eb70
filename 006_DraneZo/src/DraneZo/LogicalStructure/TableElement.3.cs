using System.ComponentModel;
using DraneZo.Tagged;
using DraneZo.Text;

namespace DraneZo.LogicalStructure;

/// <summary> Represents table element. </summary>
public sealed class TableElement : BLSElement, IAdjustPosition
{
	private Color backgroundColor = Color.Empty;

	private BorderInfo border;

	private HorizontalAlignment alignment = HorizontalAlignment.Left;

	private BorderCornerStyle cornerStyle;

	private TableBroken broken;

	private ColumnAdjustment columnAdjustment;

	private string columnWidths;

	private BorderInfo defaultCellBorder;

	private MarginInfo defaultCellPadding;

	private TextState defaultCellTextState;

	/// <summary>
	/// The initial value comes from the string table. ApplyToDocument copies it to the table only
	/// when it is non-empty.
	/// </summary>
	private string defaultColumnWidth = StringTable2.GetString2(-1499717721);

	/// <summary>
	/// Breaking is allowed by default. This flag is always copied to the layout table, unlike the
	/// null-guarded settings.
	/// </summary>
	private bool isBroken = true;

	private bool isBordersIncluded;

	private float left;

	private float top;

	private int repeatingColumnsCount;

	private int repeatingRowsCount;

	private TextState repeatingRowsStyle;

	/// <summary>
	/// Set only through AdjustPosition. While null, ApplyToDocument leaves the table's horizontal
	/// alignment, margin and paragraph flags untouched.
	/// </summary>
	private PositionSettings positionSettings;

	private Table table;

    /// <summary> Initializes a new instance of the <see cref="T:DraneZo.LogicalStructure.TableElement" /> class. </summary>
    /// <param name="context"> The tag context. </param>
    /// <param name="node"> The underlying document node, or null for a new table. </param>
    internal TableElement(TagContext context, IDocumentNode2 node) : base(context, StructureTypeStandard.Table, node, AttributeOwnerStandard.Table)
	{
		// Only a new table gets a layout Table. An element built over an existing node keeps table
		// null, and ApplyToDocument and LinkCellsToRows then skip all layout work.
		if(node == null) 
		{
			table = new Table();
		}
	}

    /// <summary> Gets table object. </summary>
    /// <returns> Table object. </returns>
    internal Table GetTable()
	{
		return table;
	}

    /// <summary> Gets and sets the background color of the element. </summary>
    /// <returns><see cref="T:DraneZo.Color" />
    /// Color of the table.</returns>
    /// По умолчанию <see cref="P:DraneZo.LogicalStructure.TableElement.BackgroundColor" /> содержит <see cref="F:DraneZo.Color.Empty" />.
    public Color BackgroundColor
	{
		get
		{
			return backgroundColor;
		}
		set
		{
			backgroundColor = value;
		}
	}

    /// <summary> Gets and sets the border style of the element. </summary>
    /// <returns> <see cref="P:DraneZo.LogicalStructure.TableElement.Border" />
    /// Border Style of the table.</returns>
    public BorderInfo Border
	{
		get
		{
			return border;
		}
		set
		{
			border = value;
		}
	}

    /// <summary> Gets and sets the alignment of table. </summary>
    /// <returns>
    /// One of the <see cref="T:DraneZo.HorizontalAlignment" /> values, indicating how the element aligned. </returns>
    /// По умолчанию <see cref="P:DraneZo.LogicalStructure.TableElement.Alignment" /> содержит <see cref="F:DraneZo.HorizontalAlignment.Left" />.
    public HorizontalAlignment Alignment
	{
		get
		{
			return alignment;
		}
		set
		{
			alignment = value;
		}
	}

    /// <summary> Gets or sets the border corner styles. </summary>
    /// <returns> One of the <see cref="P:DraneZo.LogicalStructure.TableElement.CornerStyle" /> values, indicating how the table corners styled. </returns>
    /// Стиль рамки.
    public BorderCornerStyle CornerStyle
	{
		get
		{
			return cornerStyle;
		}
		set
		{
			cornerStyle = value;
		}
	}

    /// <summary> Gets or sets the broken mode for the table. </summary>
    /// <returns> One of the <see cref="P:DraneZo.LogicalStructure.TableElement.Broken" /> values, indicating the table broken mode. </returns>
    /// Способ нарушения таблицы, когда ширина слишком велика, чтобы поместиться на оставшейся части страницы или столбца.
    public TableBroken Broken
	{
		get
		{
			return broken;
		}
		set
		{
			broken = value;
		}
	}

    /// <summary> Gets or sets the column adjustment for the table. </summary>
    /// <returns> One of the <see cref="P:DraneZo.LogicalStructure.TableElement.ColumnAdjustment" /> values, indicating the table column adjustment. </returns>
    /// Корректировка ширины столбца.
    public ColumnAdjustment ColumnAdjustment
	{
		get
		{
			return columnAdjustment;
		}
		set
		{
			columnAdjustment = value;
		}
	}

    /// <summary> Gets or sets the table column widths. </summary>
    /// <returns> The table column widths. </returns>
    public string ColumnWidths
	{
		get
		{
			return columnWidths;
		}
		set
		{
			columnWidths = value;
		}
	}

    /// <summary> Gets or sets the default border style of the cell. </summary>
    /// <returns> The default border style of the cell. </returns>
    /// Рамка, применяемая ко всем ячейкам таблицы.
    public BorderInfo DefaultCellBorder
	{
		get
		{
			return defaultCellBorder;
		}
		set
		{
			defaultCellBorder = value;
		}
	}

    /// <summary> Gets or sets the default cell padding information for Table object. </summary>
    /// <returns> Cell padding information. </returns>
    public MarginInfo DefaultCellPadding
	{
		get
		{
			return defaultCellPadding;
		}
		set
		{
			defaultCellPadding = value;
		}
	}

    /// <summary> Gets or sets the default text state of the cell. </summary>
    /// <returns> The default text state of the cell. </returns>
    /// Параметры текста ячейки по умолчанию.
    public TextState DefaultCellTextState
	{
		get
		{
			// Created on first read. Any read of this property therefore makes ApplyToDocument
			// copy the state onto the table, even if the caller never changed it.
			if(defaultCellTextState == null) 
			{
				defaultCellTextState = new TextState();
			}
			return defaultCellTextState;
		}
		set
		{
			defaultCellTextState = value;
		}
	}

    /// <summary>
    /// Gets or sets the column width in the current line units.
    /// </summary>
    /// <returns> The width of the column. </returns>
    public string DefaultColumnWidth
	{
		get
		{
			return defaultColumnWidth;
		}
		set
		{
			defaultColumnWidth = value;
		}
	}

    /// <summary> Gets or sets a value indicating whether the table can be broken. </summary>
    /// <returns> True if the table can be broken; otherwise false. </returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
	public bool IsBroken
	{
		get
		{
			return isBroken;
		}
		set
		{
			isBroken = value;
		}
	}

    /// <summary> Gets or sets a value indicating whether the borders should be included in the table's height and width total. </summary>
    /// <returns> True if the borders should be included; otherwise false. </returns>
    public bool IsBordersIncluded
	{
		get
		{
			return isBordersIncluded;
		}
		set
		{
			isBordersIncluded = value;
		}
	}

    /// <summary> Gets or sets the left coordinate of the table. </summary>
    /// <returns> The left coordinate of the table. </returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
	public float Left
	{
		get
		{
			return left;
		}
		set
		{
			left = value;
		}
	}

    /// <summary> Gets or sets the top coordinate of the table. </summary>
    /// <returns> The top coordinate of the table. </returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
	public float Top
	{
		get
		{
			return top;
		}
		set
		{
			top = value;
		}
	}

    /// <summary> Gets or sets the number of columns that should be used as header information for Table object. </summary>
    /// <returns> The repeating columns count. </returns>
    public int RepeatingColumnsCount
	{
		get
		{
			return repeatingColumnsCount;
		}
		set
		{
			repeatingColumnsCount = value;
		}
	}

    /// <summary> Gets or sets the number of rows that should be used as header information for Table object. </summary>
    /// <returns> The repeating rows count. </returns>
    public int RepeatingRowsCount
	{
		get
		{
			return repeatingRowsCount;
		}
		set
		{
			repeatingRowsCount = value;
		}
	}

    /// <summary> Gets or sets the repeating rows text style. </summary>
    /// <returns> The repeating rows text style. </returns>
    public TextState RepeatingRowsStyle
	{
		get
		{
			return repeatingRowsStyle;
		}
		set
		{
			repeatingRowsStyle = value;
		}
	}

	/// <summary>
	/// Copies the settings onto the layout table, places it on the current page at the current
	/// position, and moves the layout position past it. The base runs only after this.
	/// </summary>
	internal override void ApplyToDocument()
	{
		if(table != null) 
		{
			// Empty colors, null objects and empty strings count as "not set" and leave the
			// table's own values in place. Value-type settings such as alignment, corner style,
			// counts and coordinates are always copied.
			if(backgroundColor != Color.Empty) 
			{
				table.BackgroundColor = backgroundColor;
			}
			if(border != null) 
			{
				table.Border = border;
			}
			table.Alignment = alignment;
			table.CornerStyle = cornerStyle;
			table.Broken = broken;
			table.ColumnAdjustment = columnAdjustment;
			if(!string.IsNullOrEmpty(columnWidths)) 
			{
				table.ColumnWidths = columnWidths;
			}
			if(defaultCellBorder != null) 
			{
				table.DefaultCellBorder = defaultCellBorder;
			}
			if(defaultCellPadding != null) 
			{
				table.DefaultCellPadding = defaultCellPadding;
			}
			if(defaultCellTextState != null) 
			{
				table.DefaultCellTextState = defaultCellTextState;
			}
			if(!string.IsNullOrEmpty(defaultColumnWidth)) 
			{
				table.DefaultColumnWidth = defaultColumnWidth;
			}
			table.IsBroken = isBroken;
			table.IsBordersIncluded = isBordersIncluded;
			table.Left = left;
			table.Top = top;
			table.RepeatingColumnsCount = repeatingColumnsCount;
			table.RepeatingRowsCount = repeatingRowsCount;
			if(repeatingRowsStyle != null) 
			{
				table.RepeatingRowsStyle = repeatingRowsStyle;
			}
			// When present, all seven position settings replace the table's values, not just the
			// ones the caller changed.
			if(positionSettings != null) 
			{
				table.HorizontalAlignment = positionSettings.HorizontalAlignment;
				table.Margin = positionSettings.Margin;
				table.VerticalAlignment = positionSettings.VerticalAlignment;
				table.IsFirstParagraphInColumn = positionSettings.IsFirstParagraphInColumn;
				table.IsKeptWithNext = positionSettings.IsKeptWithNext;
				table.IsInNewPage = positionSettings.IsInNewPage;
				table.IsInLineParagraph = positionSettings.IsInLineParagraph;
			}
			// Order matters. The table is added to the current page and positioned at the current
			// cursor. Only then is the cursor moved to the table's end, so the next element starts
			// where this table ends.
			GetTagContext().GetLayoutState().GetCurrentPage().Paragraphs.Add(table);
			table.SetPosition(GetTagContext().GetLayoutState().GetCurrentPosition());
			table.SetContentPlacer(ContentPlacer.Create(GetStructureElement(), null));
			GetTagContext().GetLayoutState().SetCurrentPosition(table.GetEndPosition());
		}
		base.ApplyToDocument();
	}

	internal override void LinkCellsToRows()
	{
		if(table != null) 
		{
			// Holds the last registered page number. It starts at -1, which matches no page
			// number, so the first page with content always registers.
			int rowIndexValue = -1;
			foreach(MCRElement item in FindElements<MCRElement>(true))
			{
				// Items with no page are skipped and do not reset the tracker. Only a change of
				// page triggers registration. For example, items on pages 1, 1, 2, 2, 1 register
				// pages 1, 2 and 1, so a page revisited after another is registered again.
				if(item.GetPage() != null && item.GetPage().Number != rowIndexValue) 
				{
					GetTagContext().GetLayoutState().RegisterTablePage(item.GetPage(), this);
					rowIndexValue = item.GetPage().Number;
				}
			}
		}
		base.LinkCellsToRows();
	}

    /// <summary> Creates a table header row group. </summary>
    /// <returns> The created group. </returns>
    public TableTHeadElement CreateTHead()
	{
		// The "as" cast yields null rather than throwing if AppendChild returns a different type.
		// The same holds for CreateTBody and CreateTFoot.
		TableTHeadElement tableTHeadElement = GetTaggedContent().CreateTableTHeadElement();
		return AppendChild(tableTHeadElement, true) as TableTHeadElement;
	}

    /// <summary> Creates a table body row group. </summary>
    /// <returns> The created group. </returns>
    public TableTBodyElement CreateTBody()
	{
		TableTBodyElement tableTBodyElement = GetTaggedContent().CreateTableTBodyElement();
		return AppendChild(tableTBodyElement, true) as TableTBodyElement;
	}

    /// <summary> Creates a table footer row group. </summary>
    /// <returns> The created group. </returns>
    public TableTFootElement CreateTFoot()
	{
		TableTFootElement tableTFootElement = GetTaggedContent().CreateTableTFootElement();
		return AppendChild(tableTFootElement, true) as TableTFootElement;
	}

    /// <summary> Adjust the position of child <see cref="T:DraneZo.LogicalStructure.TableCellElement" />. </summary>
    /// <param name="positionSettings"> Position settings. </param>
	public void AdjustPosition(PositionSettings positionSettings)
	{
		// Only stores the settings, and they take effect in ApplyToDocument. A later call replaces
		// an earlier one, and passing null cancels them.
		this.positionSettings = positionSettings;
	}
}

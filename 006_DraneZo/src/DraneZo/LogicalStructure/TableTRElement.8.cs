/*
 * Represents a table row node in the logical structure tree: it stores row formatting (background,
 * border, height limits, page and break flags, vertical alignment) and cell-default values, which
 * this class only holds. Most members are plain field-backed properties, and only
 * DefaultCellTextState allocates anything. CreateTH and CreateTD each build a cell and attach it
 * under this row in one call.
 */
namespace DraneZo.LogicalStructure;

public sealed class TableTRElement : TableChildElement
{
    private Color backgroundColor = Color.Empty;

    private Row row;

    private BorderInfo border;

    private BorderInfo defaultCellBorder;

    private double minRowHeight;

    private double fixedRowHeight;

    private bool isInNewPage;

    private bool isRowBroken;

    private DraneZo.Text.TextState defaultCellTextState;

    private MarginInfo defaultCellPadding;

    private VerticalAlignment verticalAlignment;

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

    public double MinRowHeight
	{
		get
		{
			return minRowHeight;
		}
		set
		{
			minRowHeight = value;
		}
	}

    public double FixedRowHeight
	{
		get
		{
			return fixedRowHeight;
		}
		set
		{
			fixedRowHeight = value;
		}
	}

    public bool IsInNewPage
	{
		get
		{
			return isInNewPage;
		}
		set
		{
			isInNewPage = value;
		}
	}

    public bool IsRowBroken
	{
		get
		{
			return isRowBroken;
		}
		set
		{
			isRowBroken = value;
		}
	}

    public DraneZo.Text.TextState DefaultCellTextState
	{
		get
		{
			// The state is created on first read, so this getter never returns null and callers
			// can change the returned object directly; setting null makes the next read create a
			// fresh TextState.
			if (defaultCellTextState == null)
			{
				defaultCellTextState = new DraneZo.Text.TextState();
			}
			return defaultCellTextState;
		}
		set
		{
			defaultCellTextState = value;
		}
	}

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

    public VerticalAlignment VerticalAlignment
	{
		get
		{
			return verticalAlignment;
		}
		set
		{
			verticalAlignment = value;
		}
	}

    /// <summary>
    /// The structure type is fixed to TR here, and the document and parent pass through to the
    /// base.
    /// </summary>
    internal TableTRElement(rmf document, IDocumentNode parentElement)
		: base(document, StructureTypeStandard.TR, parentElement)
	{
	}

    internal Row GetRow()
	{
		return row;
	}

    public TableTHElement CreateTH()
	{
		TableTHElement newChildElement = gylz().CreateTableTHElement();
		// The result of AppendChild is cast with as, so a result of another type comes back as
		// null rather than throwing.
		return AppendChild(newChildElement, true) as TableTHElement;
	}

    public TableTDElement CreateTD()
	{
		TableTDElement newChildElement = gylz().CreateTableTDElement();
		return AppendChild(newChildElement, true) as TableTDElement;
	}
}

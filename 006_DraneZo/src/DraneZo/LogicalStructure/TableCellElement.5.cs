using DraneZo.Tagged;
using DraneZo.Text;

namespace DraneZo.LogicalStructure;

/// <summary> Represents an abstract base type for cells in a table. </summary>
public abstract class TableCellElement : TableChildElement, ITextElement, IAdjustPosition
{
	private Cell cell;

	/// <summary>
	/// Color.Empty is the "no background chosen" value.
	/// </summary>
	private Color backgroundColor = Color.Empty;

	private BorderInfo border;

	private bool isNoBorder;

	private HorizontalAlignment alignment = HorizontalAlignment.Left;

	private MarginInfo margin;

	private TextState defaultCellTextState;

	/// <summary>
	/// Text wraps unless the caller turns it off.
	/// </summary>
	private bool isWordWrapped = true;

	private VerticalAlignment verticalAlignment = VerticalAlignment.Center;

	/// <summary>
	/// Spans start at 1, meaning the cell covers a single column or row. Values are stored without
	/// range checks, so zero or negative spans pass through unchanged.
	/// </summary>
	private int colSpan = 1;

	private int rowSpan = 1;

	private StructureTextState structureTextState;

	private TextFragment textFragment;

    /// <summary> Initializes a new instance of the <see cref="T:DraneZo.LogicalStructure.TableCellElement" /> class. </summary>
    /// <param name="context"> The tag context. </param>
    /// <param name="structureType"> The structure type of the cell. </param>
    /// <param name="node"> The underlying document node, or null for a new cell. </param>
    internal TableCellElement(TagContext context, StructureTypeStandard structureType, IDocumentNode2 node) : base(context, structureType, node)
	{
		// A new cell (no existing node) gets its own empty text fragment to hold content. A cell
		// built over an existing node keeps this fragment null, so GetTextFragment returns null
		// for it.
		if(node == null) 
		{
			textFragment = new TextFragment();
		}
	}

    /// <summary> Gets cell object. </summary>
    /// <returns> Cell object. </returns>
    internal Cell GetCell()
	{
		return cell;
	}

    /// <summary> Gets and sets the background color of the element. </summary>
    /// <returns><see cref="T:DraneZo.Color" />
    /// Color of the table cell.</returns>
    /// По умолчанию <see cref="P:DraneZo.LogicalStructure.TableCellElement.BackgroundColor" /> содержит <see cref="F:DraneZo.Color.Empty" />.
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

	/// <summary> Gets or sets border style. </summary>
	/// <returns> Border style. </returns>
	/// Устанавливает / возвращает рамку, которую нужно применить. 
	/// Если рамка не существует, возвращает null.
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

    /// <summary> Gets or sets a value indicating whether the cell has no borders. </summary>
    /// <returns> True if cell has no borders; otherwise false. </returns>
    /// Указывает, не имеет ли ячейка каких-либо границ.
    public bool IsNoBorder
	{
		get
		{
			return isNoBorder;
		}
		set
		{
			isNoBorder = value;
		}
	}

    /// <summary> Gets or sets the alignment. </summary>
    /// <returns>
    /// One of the <see cref="T:DraneZo.HorizontalAlignment" /> values, indicating how the paragraph should be aligned in the rectangle. </returns>
    /// Значение по умолчанию <see cref="F:DraneZo.HorizontalAlignment.Left" />.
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

    /// <summary> Gets or sets the margin info for cell. </summary>
    /// <returns> The Margin. </returns>
    /// Параметры полей ячейки.
    /// Если поля не существуют, возвращают значение NULL.
    public MarginInfo Margin
	{
		get
		{
			return margin;
		}
		set
		{
			margin = value;
		}
	}

    /// <summary> Gets or sets the default cell TextStote. </summary>
    /// <returns> TextState </returns>
    /// Параметры текста ячейки по умолчанию.
    public TextState DefaultCellTextState
	{
		get
		{
			// Created on first read so callers can set members on it without assigning a state
			// first. Because of this, the getter never returns null, even right after the property
			// was set to null.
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

    /// <summary> Gets or sets a value indicating whether the row is work wrapped or not. </summary>
    /// <returns> True if the row is work wrapped; otherwise false. </returns>
    public bool IsWordWrapped
	{
		get
		{
			return isWordWrapped;
		}
		set
		{
			isWordWrapped = value;
		}
	}

    /// <summary> Gets or sets the vertical alignment of the cell. </summary>
    /// <returns> The vertical alignment of the cell. </returns>
    /// Выравнивание ячейки по вертикали.
    /// По умолчанию используется значение <see cref="F:DraneZo.LogicalStructure.TableCellElement.VerticalAlignment" />. Центрированное значение.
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

    /// <summary> Gets or sets the column span of the element. </summary>
    /// <returns> The column span of the element. </returns>
    /// Количество столбцов таблицы, которые занимают ячейки.
    public int ColSpan
	{
		get
		{
			return colSpan;
		}
		set
		{
			colSpan = value;
		}
	}

    /// <summary> Gets or sets the row span of the table cell. </summary>
    /// <returns> The row span of the table cell. </returns>
    /// Количество строк, которые занимают строки таблицы.
    public int RowSpan
	{
		get
		{
			return rowSpan;
		}
		set
		{
			rowSpan = value;
		}
	}

    /// <summary> Gets the TextFragment object to peresent the text in the cell. </summary>
    /// <returns> TextFragment object </returns>
    internal TextFragment GetTextFragment()
	{
		// Null for cells built over an existing node; only the constructor assigns it.
		return textFragment;
	}

    /// <summary>
    /// The object that provides the ability to edit the text of the Cell. Only for writing.
    /// Use the <see cref="M:DraneZo.LogicalStructure.TableCellElement.StructureTextState.SetTextState(DraneZo.Text.TextState,DraneZo.LogicalStructure.StandardStructureType[])" /> method to change text parameters, use <see cref="M:DraneZo.LogicalStructure.TableCellElement.StructureTextState.RevertToDefault" /> or <see cref="M:DraneZo.LogicalStructure.TableCellElement.StructureTextState.RevertToStructureType(DraneZo.LogicalStructure.StandardStructureType[])" /> to reset change, or to the default values or to the state the specified StructureElement Fonts with the specified types of
    /// </summary>
    /// <returns> StructureTextState. </returns>
    public StructureTextState StructureTextState
	{
		get
		{
			// Created lazily and never replaced, since there is no setter. Every caller, including
			// AdjustPosition, changes this one instance.
			if(structureTextState == null) 
			{
				structureTextState = new StructureTextState();
			}
			return structureTextState;
		}
	}

    /// <summary> Set text to the cell. </summary>
    /// <param name="text"> The string to add as the cell content. </param>
    public void SetText(string text)
	{
		// The helper's return value is discarded, so SetText reports nothing back to the caller.
		_ = AlternateTextHelper.SetText(this, text);
	}

    /// <summary> Adjust the position of the text in the <see cref="T:DraneZo.LogicalStructure.TableCellElement" />. </summary>
    /// <param name="positionSettings"> Position settings </param>
	public void AdjustPosition(PositionSettings positionSettings)
	{
		// Reads the StructureTextState property rather than the field, so the text state is
		// created first if it does not exist yet.
		PositionApplier.Apply(StructureTextState, positionSettings);
	}

	internal override void LinkCellsToRows()
	{
		// Cells add no linking of their own and defer entirely to the base.
		base.LinkCellsToRows();
	}
}

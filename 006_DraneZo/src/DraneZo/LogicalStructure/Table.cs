/*
 * Defines the tagged-structure table elements: an abstract cell base that holds per-cell layout
 * settings, a base for row-group elements that can create TR children, and the TR element, which
 * holds row-level defaults and creates TH and TD cells. Each Create method gets a new element from
 * the tagged content's factory and attaches it through AppendChild in the same call, so callers
 * get back an element already in the tree. Most settings are plain stored values whose defaults
 * come from field initializers. Text states are created lazily the first time they are read.
 */
namespace DraneZo.LogicalStructure
{
	public abstract class TableCellElement : TableChildElement, ITextElement, DraneZo.Tagged.IAdjustPosition
	{
		private Cell cell;

		private BorderInfo border;

		private bool isNoBorder;

		private MarginInfo margin;

		private DraneZo.Text.TextState defaultCellTextState;

		private StructureTextState structureTextState;

		private DraneZo.Text.TextFragment textFragment;

		private Color backgroundColor = Color.Empty;

		private HorizontalAlignment alignment = HorizontalAlignment.Left;

		private bool isWordWrapped = true;

		private VerticalAlignment verticalAlignment = DraneZo.VerticalAlignment.Center;

		/// <summary>
		/// Spans default to 1, a single grid slot; the setters accept any int without checking it.
		/// </summary>
		private int colSpan = 1;

		private int rowSpan = 1;

		/// <summary>
		/// A text fragment is created only when no DOM node is supplied; with a node, the fragment
		/// stays null and GetTextFragment returns null.
		/// </summary>
		internal TableCellElement(ElementContext context, StructureTypeStandard structureType, IDomNode node) : base(context, structureType, node)
		{
			if (node == null)
			{
				textFragment = new DraneZo.Text.TextFragment();
			}
		}

		internal Cell GetCell()
		{
			return cell;
		}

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

		/// <summary>
		/// Created on first read, so the getter never returns null unless null was assigned through
		/// the setter.
		/// </summary>
		public DraneZo.Text.TextState DefaultCellTextState
		{
			get
			{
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

		internal DraneZo.Text.TextFragment GetTextFragment()
		{
			return textFragment;
		}

		/// <summary>
		/// Read-only and lazily created, so every caller shares one instance per cell.
		/// </summary>
		public StructureTextState StructureTextState
		{
			get
			{
				if (structureTextState == null)
				{
					structureTextState = new StructureTextState();
				}
				return structureTextState;
			}
		}

		/// <summary>
		/// Delegates to MarkedContentFactory.AppendText with this cell as the target.
		/// </summary>
		public void SetText(string text)
		{
			MarkedContentFactory.AppendText(this, text);
		}

		/// <summary>
		/// Reading StructureTextState here creates the state if it does not exist yet, so
		/// positioning works on a fresh cell.
		/// </summary>
		public void AdjustPosition(DraneZo.Tagged.PositionSettings positionSettings)
		{
			TextPositioner.AdjustPosition(this.StructureTextState, positionSettings);
		}

		/// <summary>
		/// Adds nothing to the base cleanup; a subclass overriding it should still call base.
		/// </summary>
		internal override void ReleaseChildState()
		{
			base.ReleaseChildState();
		}
	}

	public abstract class TableRowCollectionElement : TableChildElement
	{
		/// <summary>
		/// The 'as' cast yields null rather than throwing if AppendChild returns something that is
		/// not a TableTRElement.
		/// </summary>
		public virtual TableTRElement CreateTR()
		{
			TableTRElement element = GetTaggedContent().CreateTableTRElement();
			return AppendChild(element, true) as TableTRElement;
		}
	}

	public sealed class TableTRElement : TableChildElement
	{
		private Row row;

		private BorderInfo border;

		private BorderInfo defaultCellBorder;

		/// <summary>
		/// Both heights start at 0 because they have no initializer.
		/// </summary>
		private double minRowHeight;

		private double fixedRowHeight;

		private bool isInNewPage;

		private bool isRowBroken;

		private DraneZo.Text.TextState defaultCellTextState;

		private MarginInfo defaultCellPadding;

		/// <summary>
		/// No initializer, so this starts at the enum's default value, unlike the cell's Center
		/// default.
		/// </summary>
		private VerticalAlignment verticalAlignment;

		private Color backgroundColor = Color.Empty;

		internal TableTRElement(ElementContext context, IDomNode node) : base(context, StructureTypeStandard.TR, node)
		{
		}

		internal Row GetRow()
		{
			return row;
		}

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

		/// <summary>
		/// Lazily created, like the cell's DefaultCellTextState.
		/// </summary>
		public DraneZo.Text.TextState DefaultCellTextState
		{
			get
			{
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
		/// Same create-then-append pattern as CreateTR; CreateTD below works the same way.
		/// </summary>
		public TableTHElement CreateTH()
		{
			TableTHElement element = GetTaggedContent().CreateTableTHElement();
			return AppendChild(element, true) as TableTHElement;
		}

		public TableTDElement CreateTD()
		{
			TableTDElement element = GetTaggedContent().CreateTableTDElement();
			return AppendChild(element, true) as TableTDElement;
		}
	}
}

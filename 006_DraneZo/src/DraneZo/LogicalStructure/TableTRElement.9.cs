namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Represent Table TR element.
	/// </summary>
	public sealed class TableTRElement : TableChildElement
	{
		/// <summary>
		/// Returned as is by GetRow; nothing in this class assigns it.
		/// </summary>
		private Row row;

		/// <summary>
		/// Starts as Color.Empty rather than the type's default value.
		/// </summary>
		private Color backgroundColor = Color.Empty;

		private BorderInfo border;

		private BorderInfo defaultCellBorder;

		/// <summary>
		/// Both heights start at 0 until set.
		/// </summary>
		private double minRowHeight;

		private double fixedRowHeight;

		private bool isInNewPage;

		private bool isRowBroken;

		private DraneZo.Text.TextState defaultCellTextState;

		private MarginInfo defaultCellPadding;

		private VerticalAlignment verticalAlignment;

		/// <summary>
		/// Gets or sets BackgroundColor.
		/// </summary>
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

		/// <summary>
		/// Gets or sets Border.
		/// </summary>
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

		/// <summary>
		/// Gets or sets DefaultCellBorder.
		/// </summary>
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

		/// <summary>
		/// Gets or sets MinRowHeight.
		/// </summary>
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

		/// <summary>
		/// Gets or sets FixedRowHeight.
		/// </summary>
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
		/// Gets or sets DefaultCellTextState. The corresponding text state of cell is used if its value is null.
		/// </summary>
		public DraneZo.Text.TextState DefaultCellTextState
		{
			get
			{
				// The getter never returns null: a missing or null-assigned state is replaced by a
				// fresh TextState on the next read and kept for later reads.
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

		/// <summary>
		/// Gets or sets DefaultCellPadding.
		/// </summary>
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

		/// <summary>
		/// Gets or sets VerticalAlignment.
		/// </summary>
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
		/// Create TableTHElement and append into TR element.
		/// </summary>
		/// <returns>Returns TableTHElement</returns>
		public TableTHElement CreateTH()
		{
			// The cell comes from the tagged content and is appended as the last child of this
			// row. The 'as' cast gives null rather than throwing if the appended result is not a
			// TableTHElement.
			return AppendChild(GetTaggedContent().CreateTableTHElement()) as TableTHElement;
		}

		/// <summary>
		/// Create TableTDElement and append into TR element.
		/// </summary>
		/// <returns>Returns TableTDElement</returns>
		public TableTDElement CreateTD()
		{
			// Same as CreateTH: 'as' gives null rather than throwing if the result is not a
			// TableTDElement.
			return AppendChild(GetTaggedContent().CreateTableTDElement()) as TableTDElement;
		}

		/// <summary>
		/// The structure type is always TR, whatever the caller passes.
		/// </summary>
		internal TableTRElement(ElementContext root_, ElementSource owner) : base(root_, StructureTypeStandard.TR, owner)
		{
		}

		internal Row GetRow()
		{
			return row;
		}
	}
}

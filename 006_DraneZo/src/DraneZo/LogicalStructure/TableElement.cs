using System;
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Represents the table with auto-generated cells, header, footer and body.
	/// </summary>
	public sealed class TableElement : BLSElement, Tagged.IAdjustPosition
	{
		/// <summary>
		/// Null for imported tables. ApplyToTable and AssignRowGroups then skip all layout work and
		/// only call the base.
		/// </summary>
		private Table _table = null;

		// Style
		private Color _backgroundColor = Color.Empty;
		private BorderInfo _border = null;
		private HorizontalAlignment _alignment = HorizontalAlignment.Left;
		private BorderCornerStyle _cornerStyle;
		private TableBroken _broken;
		private ColumnAdjustment _columnAdjustment;
		private string _columnWidths;
		private BorderInfo _defaultCellBorder;
		private MarginInfo _defaultCellPadding;
		private TextState _defaultCellTextState;
		/// <summary>
		/// The default "0" is not empty, so ApplyToTable copies it unless a caller sets null or an
		/// empty string.
		/// </summary>
		private string _defaultColumnWidth = "0";
		private bool _isBroken = true;
		private bool _isBordersIncluded;
		private float _left;
		private float _top;
		private int _repeatingColumnsCount;
		private int _repeatingRowsCount;
		private TextState _repeatingRowsStyle;
		/// <summary>
		/// Set only through AdjustPosition. While null, the table keeps its own margin and
		/// placement flags.
		/// </summary>
		private Tagged.PositionSettings positionSettings = null;

		internal TableElement(
			ElementContext structureElement,
			IPdfObject importType)
			: base(structureElement, StructureTypeStandard.Table, importType, AttributeOwnerStandard.Table)
		{
			if (importType == null)
			{
				_table = new Table();
			}
		}
		
		internal Table GetTable()
		{
			return _table;
		}

		/// <summary>
		/// Gets or sets the table background color.
		/// </summary>
		public Color BackgroundColor { get { return _backgroundColor; } set { _backgroundColor = value; } }

		/// <summary>
		/// Gets or sets the table border.
		/// </summary>
		public BorderInfo Border { get { return _border; } set { _border = value; } }

		/// <summary>
		/// Gets or sets the table horizontal alignment.
		/// </summary>
		public HorizontalAlignment Alignment { get { return _alignment; } set { _alignment = value; } }

		/// <summary>
		/// Gets or sets the table corners border style.
		/// </summary>
		public BorderCornerStyle CornerStyle { get { return _cornerStyle; } set { _cornerStyle = value; } }

		/// <summary>
		/// Gets or sets the table broken mode.
		/// </summary>
		public TableBroken Broken { get { return _broken; } set { _broken = value; } }

		/// <summary>
		/// Gets or sets the table columns adjustment.
		/// </summary>
		public ColumnAdjustment ColumnAdjustment { get { return _columnAdjustment; } set { _columnAdjustment = value; } }

		/// <summary>
		/// Gets or sets the table column widths.
		/// </summary>
		public string ColumnWidths { get { return _columnWidths; } set { _columnWidths = value; } }

		/// <summary>
		/// Gets or sets the table default cell border.
		/// </summary>
		public BorderInfo DefaultCellBorder { get { return _defaultCellBorder; } set { _defaultCellBorder = value; } }

		/// <summary>
		/// Gets or sets the table default cell margin.
		/// </summary>
		public MarginInfo DefaultCellPadding { get { return _defaultCellPadding; } set { _defaultCellPadding = value; } }

		/// <summary>
		/// Gets or sets the table default cell TextState.
		/// </summary>
		public TextState DefaultCellTextState
		{
			// Reading this makes it non-null, so ApplyToTable will then copy it to the layout
			// table.
			get
			{
				if (_defaultCellTextState == null)
					_defaultCellTextState = new TextState();

				return _defaultCellTextState;
			}
			set { _defaultCellTextState = value; }
		}

		/// <summary>
		/// Gets or sets the table default column width.
		/// </summary>
		public string DefaultColumnWidth { get { return _defaultColumnWidth; } set { _defaultColumnWidth = value; } }

		/// <summary>
		/// Gets or sets the whether table is broken.
		/// </summary>
		public bool IsBroken { get { return _isBroken; } set { _isBroken = value; } }

		/// <summary>
		/// Gets or sets whether table borders and paddings be included to top and left position.
		/// </summary>
		public bool IsBordersIncluded { get { return _isBordersIncluded; } set { _isBordersIncluded = value; } }

		/// <summary>
		/// Gets or sets the table left coordinate.
		/// </summary>
		public float Left { get { return _left; } set { _left = value; } }

		/// <summary>
		/// Gets or sets the table top coordinate.
		/// </summary>
		public float Top { get { return _top; } set { _top = value; } }

		/// <summary>
		/// Gets or sets the table repeating columns count.
		/// </summary>
		public int RepeatingColumnsCount { get { return _repeatingColumnsCount; } set { _repeatingColumnsCount = value; } }

		/// <summary>
		/// Gets or sets the table repeating rows count.
		/// </summary>
		public int RepeatingRowsCount { get { return _repeatingRowsCount; } set { _repeatingRowsCount = value; } }

		/// <summary>
		/// Gets or sets the table the table repeating rows style.
		/// </summary>
		public TextState RepeatingRowsStyle { get { return _repeatingRowsStyle; } set { _repeatingRowsStyle = value; } }

		/// <summary>
		/// Copies the described style onto the layout table, adds the table to the root paragraph
		/// of the detached content, and tags it with a marked-content id.
		/// </summary>
		internal override void ApplyToTable()
		{
			if (_table != null)
			{
				// Only values a caller set (a non-empty colour, non-null objects, non-empty
				// strings) overwrite the layout table's defaults. Enums, flags, coordinates and
				// counts are always copied, even when they are zero.
				if (_backgroundColor != Color.Empty)
					_table.BackgroundColor = _backgroundColor;
				if (_border != null)
					_table.Border = _border;

				_table.Alignment = _alignment;
				_table.CornerStyle = _cornerStyle;
				_table.Broken = _broken;
				_table.ColumnAdjustment = _columnAdjustment;
				if (!String.IsNullOrEmpty(_columnWidths))
					_table.ColumnWidths = _columnWidths;
				if (_defaultCellBorder != null)
					_table.DefaultCellBorder = _defaultCellBorder;
				if (_defaultCellPadding != null)
					_table.DefaultCellPadding = _defaultCellPadding;
				if (_defaultCellTextState != null)
					_table.DefaultCellTextState = _defaultCellTextState;
				if (!String.IsNullOrEmpty(_defaultColumnWidth))
					_table.DefaultColumnWidth = _defaultColumnWidth;

				_table.IsBroken = _isBroken;
				_table.IsBordersIncluded = _isBordersIncluded;
				_table.Left = _left;
				_table.Top = _top;

				_table.RepeatingColumnsCount = _repeatingColumnsCount;
				_table.RepeatingRowsCount = _repeatingRowsCount;
				if (_repeatingRowsStyle != null)
					_table.RepeatingRowsStyle = _repeatingRowsStyle;
				// Position settings replace the margin and all placement flags together. The
				// margin is assigned as given, even if it is null.
				if (positionSettings != null)
				{
					_table.HorizontalAlignment = positionSettings.HorizontalAlignment;
					_table.Margin = positionSettings.Margin;
					_table.VerticalAlignment = positionSettings.VerticalAlignment;
					_table.IsFirstParagraphInColumn = positionSettings.IsFirstParagraphInColumn;
					_table.IsKeptWithNext = positionSettings.IsKeptWithNext;
					_table.IsInNewPage = positionSettings.IsInNewPage;
					_table.IsInLineParagraph = positionSettings.IsInLineParagraph;
				}

				GetRootBLSElement()
					.GetDetachedContent()
						.GetRootBLSParagraph()
							.Paragraphs.Add(_table);

				// Each table takes the next id from the detached content and registers that same
				// id, so every applied table uses one id.
				_table.SetMarkedContentId(GetRootBLSElement().GetDetachedContent().GetNextMarkedContentId());
				_table.SetMarkedContentTag(ElementFactory.BuildTag(GetTagValue(), null));

				GetRootBLSElement().GetDetachedContent().RegisterMarkedContentId(_table.GetMarkedContentId());
			}
			// Base processing runs after the table is attached and tagged, and also runs when
			// there is no layout table.
			base.ApplyToTable();
		}

		/// <summary>
		/// For descendant MCR elements, removes this element's reference to their struct parents.
		/// </summary>
		internal override void AssignRowGroups()
		{
			if (_table != null)
			{
				// -1 means no parent seen yet. Only consecutive repeats are skipped. For parent
				// numbers 3, 3, 5, 3, removal runs for 3, 5 and 3 again.
				int prevNumber = -1;
				foreach (var child in FindElements<MCRElement>(true))
				{
					if(child.GetStructParent() != null)
					{
						if (child.GetStructParent().Number != prevNumber)
						{
							GetRootBLSElement().GetDetachedContent().RemoveStructParentReference(child.GetStructParent(), this);
							prevNumber = child.GetStructParent().Number;
						}
					}
				}
			}
			base.AssignRowGroups();
		}

		/// <summary>
		/// Creates an table header group in the table. You should add the MCR elements to the created group manualy if IsModelFull is false.
		/// </summary>
		/// <returns>Created header group.</returns>
		public TableTHeadElement CreateTHead()
		{
			var x = GetContainer().CreateTableTHeadElement();
			return AppendChild(x, true) as TableTHeadElement;
		}

		/// <summary>
		/// Creates an table body group in the table. You should add the MCR elements to the created group manualy if IsModelFull is false.
		/// </summary>
		/// <returns>Created body group.</returns>
		public TableTBodyElement CreateTBody()
		{
			var x = GetContainer().CreateTableTBodyElement();
			return AppendChild(x, true) as TableTBodyElement;
		}

		/// <summary>
		/// Creates an table footer group in the table. You should add the MCR elements to the created group manualy if IsModelFull is false.
		/// </summary>
		/// <returns>Created footer group.</returns>
		public TableTFootElement CreateTFoot()
		{
			var x = GetContainer().CreateTableTFootElement();
			return AppendChild(x, true) as TableTFootElement;
		}

		/// <summary>
		/// Sets properties of the paragraph that define it’s position in document.
		/// </summary>
		/// <param name="positionSettings">The document type element.</param>
		public void AdjustPosition(DraneZo.Tagged.PositionSettings positionSettings)
		{
			// Only stores the settings. They take effect in ApplyToTable, and a later call
			// replaces earlier settings.
			this.positionSettings = positionSettings;
		}
	}
}

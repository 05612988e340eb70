using DraneZo.Annotations;
using DraneZo.Tagged;
using DraneZo.Text;
using DraneZo.Vector;

namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Represents a Table element of a structure tree.
	/// </summary>
	public sealed class TableElement : BLSElement, IAdjustPosition
	{
		/// <summary>
		/// Stays null until AdjustPosition is called. While it is null, CommitToDocument leaves the
		/// table's position fields alone.
		/// </summary>
		private PositionSettings _positionSettings;

		private Table _table;

		private Color _backgroundColor = Color.Empty;

		private BorderInfo _border;

		private BorderCornerStyle _cornerStyle;

		private TableBroken _broken;

		private ColumnAdjustment _columnAdjustment;

		private string _columnWidths;

		private HorizontalAlignment _alignment = HorizontalAlignment.Left;

		private BorderInfo _defaultCellBorder;

		private MarginInfo _defaultCellPadding;

		private TextState _defaultCellTextState;

		/// <summary>
		/// The default comes from a resource string. It is copied at commit unless it was set to
		/// null or empty.
		/// </summary>
		private string _defaultColumnWidth = ResourceStrings.gsqx(643845685);

		/// <summary>
		/// Tables are breakable by default. The flag is always copied at commit.
		/// </summary>
		private bool _isBroken = true;

		private bool _isBordersIncluded;

		private float _left;

		private float _top;

		private int _repeatingColumnsCount;

		private int _repeatingRowsCount;

		private TextState _repeatingRowsStyle;

		/// <summary>
		/// Gets the background color.
		/// </summary>
		public Color BackgroundColor
		{
			get
			{ return _backgroundColor; }
			set
			{ _backgroundColor = value; }
		}

		/// <summary>
		/// Gets or sets the table border.
		/// </summary>
		public BorderInfo Border
		{
			get
			{ return _border; }
			set
			{ _border = value; }
		}

		/// <summary>
		/// Gets or sets the Alignment.
		/// </summary>
		public HorizontalAlignment Alignment
		{
			get
			{ return _alignment; }
			set
			{ _alignment = value; }
		}

		/// <summary>
		/// Gets or sets the corner style.
		/// </summary>
		public BorderCornerStyle CornerStyle
		{
			get
			{ return _cornerStyle; }
			set
			{ _cornerStyle = value; }
		}

		/// <summary>
		/// Gets or sets the broken style.
		/// </summary>
		public TableBroken Broken
		{
			get
			{ return _broken; }
			set
			{ _broken = value; }
		}

		/// <summary>
		/// Gets or sets the column adjustment.
		/// </summary>
		public ColumnAdjustment ColumnAdjustment
		{
			get
			{ return _columnAdjustment; }
			set
			{ _columnAdjustment = value; }
		}

		/// <summary>
		/// Gets or sets an array of <see cref="P:DraneZo.LogicalStructure.TableElement.ColumnWidths" /> values 
		/// where each value represents the individual column width of the table.
		/// </summary>
		public string ColumnWidths
		{
			get
			{ return _columnWidths; }
			set
			{ _columnWidths = value; }
		}

		/// <summary>
		/// Gets or sets the default cell border.
		/// </summary>
		public BorderInfo DefaultCellBorder
		{
			get
			{ return _defaultCellBorder; }
			set
			{ _defaultCellBorder = value; }
		}

		/// <summary>
		/// Gets or sets the padding info.
		/// </summary>
		public MarginInfo DefaultCellPadding
		{
			get
			{ return _defaultCellPadding; }
			set
			{ _defaultCellPadding = value; }
		}

		/// <summary>
		/// Gets or sets the text state of table cells.
		/// </summary>
		public TextState DefaultCellTextState
		{
			get
			{
				if (_defaultCellTextState == null)
				{
					_defaultCellTextState = new TextState();
				}
				return _defaultCellTextState;
			}
			set
			{ _defaultCellTextState = value; }
		}

		/// <summary>
		/// Gets or sets the width of the column.
		/// </summary>
		public string DefaultColumnWidth
		{
			get
			{ return _defaultColumnWidth; }
			set
			{ _defaultColumnWidth = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this table is broken.
		/// </summary>
		public bool IsBroken
		{
			get
			{ return _isBroken; }
			set
			{ _isBroken = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the borders are included.
		/// </summary>
		public bool IsBordersIncluded
		{
			get
			{ return _isBordersIncluded; }
			set
			{ _isBordersIncluded = value; }
		}

		/// <summary>
		/// Gets or sets the left position.
		/// </summary>
		public float Left
		{
			get
			{ return _left; }
			set
			{ _left = value; }
		}

		/// <summary>
		/// Gets or sets the top position.
		/// </summary>
		public float Top
		{
			get
			{ return _top; }
			set
			{ _top = value; }
		}

		/// <summary>
		/// Gets or sets the number of repeating columns.
		/// </summary>
		public int RepeatingColumnsCount
		{
			get
			{ return _repeatingColumnsCount; }
			set
			{ _repeatingColumnsCount = value; }
		}

		/// <summary>
		/// Gets or sets the number of repeating rows.
		/// </summary>
		public int RepeatingRowsCount
		{
			get
			{ return _repeatingRowsCount; }
			set
			{ _repeatingRowsCount = value; }
		}

		/// <summary>
		/// Gets or sets the repeating rows style.
		/// </summary>
		public TextState RepeatingRowsStyle
		{
			get
			{ return _repeatingRowsStyle; }
			set
			{ _repeatingRowsStyle = value; }
		}

		internal TableElement(bly taggedContent, IDocumentNode3 documentNode)
			: base(taggedContent, StructureTypeStandard.Table, documentNode, AttributeOwnerStandard.Table)
		{
			// A Table is created only for elements built without a document node. For the others,
			// CommitToDocument and LinkMarkedContent skip all table work.
			if (documentNode == null)
			{
				_table = new Table();
			}
		}

		internal Table GetTable()
		{ return _table; }

		/// <summary>
		/// Reference and string settings are copied only when set, so the Table keeps its own
		/// defaults for anything left unset. Enum, flag, position and count settings always
		/// overwrite the Table's values.
		/// </summary>
		internal override void CommitToDocument()
		{
			if (_table != null)
			{
				// Color.Empty is the "not set" value and leaves the table's color unchanged.
				if (_backgroundColor != Color.Empty)
				{
					_table.BackgroundColor = _backgroundColor;
				}
				if (_border != null)
				{
					_table.Border = _border;
				}
				_table.Alignment = _alignment;
				_table.CornerStyle = _cornerStyle;
				_table.Broken = _broken;
				_table.ColumnAdjustment = _columnAdjustment;
				if (!string.IsNullOrEmpty(_columnWidths))
				{
					_table.ColumnWidths = _columnWidths;
				}
				if (_defaultCellBorder != null)
				{
					_table.DefaultCellBorder = _defaultCellBorder;
				}
				if (_defaultCellPadding != null)
				{
					_table.DefaultCellPadding = _defaultCellPadding;
				}
				// Reading DefaultCellTextState creates an instance, so after any read it is always
				// copied here.
				if (_defaultCellTextState != null)
				{
					_table.DefaultCellTextState = _defaultCellTextState;
				}
				if (!string.IsNullOrEmpty(_defaultColumnWidth))
				{
					_table.DefaultColumnWidth = _defaultColumnWidth;
				}
				_table.IsBroken = _isBroken;
				_table.IsBordersIncluded = _isBordersIncluded;
				_table.Left = _left;
				_table.Top = _top;
				_table.RepeatingColumnsCount = _repeatingColumnsCount;
				_table.RepeatingRowsCount = _repeatingRowsCount;
				if (_repeatingRowsStyle != null)
				{
					_table.RepeatingRowsStyle = _repeatingRowsStyle;
				}
				// All seven position fields are applied together, and only if AdjustPosition was
				// given a non-null value.
				if (_positionSettings != null)
				{
					_table.HorizontalAlignment = _positionSettings.HorizontalAlignment;
					_table.Margin = _positionSettings.Margin;
					_table.VerticalAlignment = _positionSettings.VerticalAlignment;
					_table.IsFirstParagraphInColumn = _positionSettings.IsFirstParagraphInColumn;
					_table.IsKeptWithNext = _positionSettings.IsKeptWithNext;
					_table.IsInNewPage = _positionSettings.IsInNewPage;
					_table.IsInLineParagraph = _positionSettings.IsInLineParagraph;
				}
				// Every setting above is applied before the table is added to the paragraphs.
				hbsm().aimq().aqzy().Paragraphs.Add(_table);
				_table.hdwy(hbsm().aimq().aqzt());
				_table.hdww(kby.cohp(hbvl(), null));
				hbsm().aimq().aqzu(_table.hdwx());
			}
			// Runs after the table is added, and also when no table exists.
			base.CommitToDocument();
		}

		internal override void LinkMarkedContent()
		{
			if (_table != null)
			{
				// Holds the Number from the last linked entry. Starting at -1 makes the first
				// entry always link. For example, Numbers 1,1,2,1 link three times: repeats are
				// skipped only when they are consecutive.
				int num = -1;
				foreach (MCRElement item in FindElements<MCRElement>(includeChildren: true))
				{
					// Entries without one are skipped and leave the tracked Number unchanged.
					if (item.hbtd() == null)
					{
						continue;
					}
					if (item.hbtd().Number != num)
					{
						hbsm().aimq().arae(item.hbtd(), this);
						num = item.hbtd().Number;
					}
				}
			}
			base.LinkMarkedContent();
		}

		/// <summary>
		/// Creates the <see cref="T:DraneZo.LogicalStructure.TableTHeadElement" /> and adds the element to the table.
		/// </summary>
		/// <returns>The <see cref="T:DraneZo.LogicalStructure.TableTHeadElement" />.</returns>
		public TableTHeadElement CreateTHead()
		{
			// Each call appends a new head, so calling it twice adds two heads.
			TableTHeadElement element = hbso().CreateTableTHeadElement();
			return AppendChild(element) as TableTHeadElement;
		}

		/// <summary>
		/// Creates the <see cref="T:DraneZo.LogicalStructure.TableTBodyElement" /> and adds the element to the table.
		/// </summary>
		/// <returns>The <see cref="T:DraneZo.LogicalStructure.TableTBodyElement" />.</returns>
		public TableTBodyElement CreateTBody()
		{
			TableTBodyElement element = hbso().CreateTableTBodyElement();
			return AppendChild(element) as TableTBodyElement;
		}

		/// <summary>
		/// Creates the <see cref="T:DraneZo.LogicalStructure.TableTFootElement" /> and adds the element to the table.
		/// </summary>
		/// <returns>The <see cref="T:DraneZo.LogicalStructure.TableTFootElement" />.</returns>
		public TableTFootElement CreateTFoot()
		{
			TableTFootElement element = hbso().CreateTableTFootElement();
			return AppendChild(element) as TableTFootElement;
		}

		/// <summary>
		/// Adjusts text position.
		/// </summary>
		/// <param name="positionSettings">The position settings.</param>
		public void AdjustPosition(PositionSettings positionSettings)
		{
			// Only stored here; CommitToDocument applies it. The last call wins, and passing null
			// cancels earlier settings.
			_positionSettings = positionSettings;
		}
	}
}

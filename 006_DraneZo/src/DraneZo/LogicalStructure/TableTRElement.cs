using DraneZo.Text;
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Represents log element for a table row.
	/// </summary>
	public sealed class TableTRElement : TableChildElement
	{
		private Row _row = null;

		// Style
		private Color _backgroundColor = Color.Empty;
		private BorderInfo _border = null;
		private BorderInfo _defaultCellBorder = null;
		/// <summary>
		/// Heights start at zero. Rows start unbroken and do not begin a new page.
		/// </summary>
		private double _minRowHeight = 0f;
		private double _fixedRowHeight = 0f;
		private bool _isInNewPage = false;
		private bool _isRowBroken = false;
		private TextState _defaultCellTextState = null;
		private MarginInfo _defaultCellPadding = null;
		/// <summary>
		/// Has no initializer, so row alignment is the enum default, unlike the cell default of
		/// Center.
		/// </summary>
		private VerticalAlignment _verticalAlignment;

		/// <summary>
		/// Rows create no layout object in this constructor, whether imported or not.
		/// </summary>
		internal TableTRElement(
			ElementContext structureElement,
			IPdfObject importType)
			: base(structureElement, StructureTypeStandard.TR, importType)
		{
		}

		internal Row GetRow()
		{
			return _row;
		}

		/// <summary>
		/// Gets or sets the row background color.
		/// </summary>
		public Color BackgroundColor { get { return _backgroundColor; } set { _backgroundColor = value; } }

		/// <summary>
		/// Gets or sets the row border.
		/// </summary>
		public BorderInfo Border { get { return _border; } set { _border = value; } }

		/// <summary>
		/// Gets or sets the row default cell border.
		/// </summary>
		public BorderInfo DefaultCellBorder { get { return _defaultCellBorder; } set { _defaultCellBorder = value; } }

		/// <summary>
		/// Gets or sets the row minimum height.
		/// </summary>
		public double MinRowHeight { get { return _minRowHeight; } set { _minRowHeight = value; } }

		/// <summary>
		/// Gets or sets the preferred height for the row. If there is not enough space on the page for the row, it can be divided into parts.
		/// In this case, the remainder of the line will be pushed to a new page.
		/// </summary>
		public double FixedRowHeight { get { return _fixedRowHeight; } set { _fixedRowHeight = value; } }

		/// <summary>
		/// Gets or sets the row start line feed.
		/// </summary>
		public bool IsInNewPage { get { return _isInNewPage; } set { _isInNewPage = value; } }

		/// <summary>
		/// Gets or sets whether row could be divided into parts.
		/// </summary>
		public bool IsRowBroken { get { return _isRowBroken; } set { _isRowBroken = value; } }

		/// <summary>
		/// Gets or sets the row default cell TextState.
		/// </summary>
		public TextState DefaultCellTextState
		{
			// Created on first read, so callers can set font properties directly. After any read,
			// the value is never null.
			get
			{
				if (_defaultCellTextState == null)
					_defaultCellTextState = new TextState();

				return _defaultCellTextState;
			}
			set { _defaultCellTextState = value; }
		}

		/// <summary>
		/// Gets or sets the row cell margin.
		/// </summary>
		public MarginInfo DefaultCellPadding { get { return _defaultCellPadding; } set { _defaultCellPadding = value; } }

		/// <summary>
		/// Gets or sets the row vertical alignment.
		/// </summary>
		public VerticalAlignment VerticalAlignment { get { return _verticalAlignment; } set { _verticalAlignment = value; } }

		/// <summary>
		/// Creates an table header cell in the table row. You should add the MCR elements to the created cell manualy if IsModelFull is false.
		/// </summary>
		/// <returns>Created header cell.</returns>
		public TableTHElement CreateTH()
		{
			// Each call appends another child to this row. Header and data cells are made by the
			// container in the same way.
			var x = GetContainer().CreateTableTHElement();
			return AppendChild(x, true) as TableTHElement;
		}

		/// <summary>
		/// Creates an table cell in the table row. You should add the MCR elements to the created cell manualy if IsModelFull is false.
		/// </summary>
		/// <returns>Created cell.</returns>
		public TableTDElement CreateTD()
		{
			var x = GetContainer().CreateTableTDElement();
			return AppendChild(x, true) as TableTDElement;
		}
	}
}

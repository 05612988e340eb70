using DraneZo.Tagged;
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Base log structure element for table cells.
	/// </summary>
	public abstract class TableCellElement : TableChildElement, ITextElement, IAdjustPosition
	{
		private Cell _cell = null;

		// Style
		private Color _backgroundColor = Color.Empty;
		private BorderInfo _border = null;
		private bool _isNoBorder = false;
		private MarginInfo _margin = null;
		private HorizontalAlignment _alignment = HorizontalAlignment.Left;
		private TextState _defaultCellTextState = null;
		private StructureTextState _structureTextState = null;
		private bool _isWordWrapped = true;
		/// <summary>
		/// Cells default to centred vertical alignment and left horizontal alignment, wrap words,
		/// and span one row and one column.
		/// </summary>
		private VerticalAlignment _verticalAlignment = VerticalAlignment.Center;
		private int _colSpan = 1;
		private int _rowSpan = 1;

		// Table text graphics
		private TextFragment _textFragmentInternal = null;

		/// <summary>
		/// Only a new cell (no imported object) gets a text fragment. For an imported cell,
		/// GetTextFragment returns null.
		/// </summary>
		internal TableCellElement(
			ElementContext structureElement,
			StructureTypeStandard structureType,
			IPdfObject importType)
			: base(structureElement, structureType, importType)
		{
			if (importType == null)
			{
				_textFragmentInternal = new TextFragment();
			}
		}

		internal Cell GetCell()
		{
			return _cell;
		}

		/// <summary>
		/// Gets or sets the background color.
		/// </summary>
		public Color BackgroundColor { get { return _backgroundColor; } set { _backgroundColor = value; } }

		/// <summary>
		/// Gets or sets cell border.
		/// </summary>
		public BorderInfo Border { get { return _border; } set { _border = value; } }

		/// <summary>
		/// Gets or sets is no border or not.
		/// </summary>
		public bool IsNoBorder { get { return _isNoBorder; } set { _isNoBorder = value; } }

		/// <summary>
		/// Gets or sets the margin.
		/// </summary>
		public MarginInfo Margin { get { return _margin; } set { _margin = value; } }

		/// <summary>
		/// Gets or sets the horizontal alignment.
		/// </summary>
		public HorizontalAlignment Alignment { get { return _alignment; } set { _alignment = value; } }

		/// <summary>
		/// Gets or sets the default TextState.
		/// </summary>
		public TextState DefaultCellTextState
		{
			// Created on first read, so callers can set font properties without assigning a state
			// first. After any read, the value is never null.
			get
			{
				if (_defaultCellTextState == null)
					_defaultCellTextState = new TextState();

				return _defaultCellTextState;
			}
			set { _defaultCellTextState = value; }
		}

		/// <summary>
		/// Gets or sets is word wrapped.
		/// </summary>
		public bool IsWordWrapped
		{ get { return _isWordWrapped; } set { _isWordWrapped = value; } }

		/// <summary>
		/// Gets or sets the vertical alignment.
		/// </summary>
		public VerticalAlignment VerticalAlignment
		{ get { return _verticalAlignment; } set { _verticalAlignment = value; } }

		/// <summary>
		/// Gets or sets the count of the cell columns to span.
		/// </summary>
		public int ColSpan { get { return _colSpan; } set { _colSpan = value; } }

		/// <summary>
		///  Gets or sets the count of the cell rows to span.
		/// </summary>
		public int RowSpan { get { return _rowSpan; } set { _rowSpan = value; } }

		internal TextFragment GetTextFragment()
		{
			return _textFragmentInternal;
		}

		/// <summary>
		/// Gets the structItem text styles
		/// </summary>
		public StructureTextState StructureTextState
		{
			// Created on first read and kept, so settings made through it persist. AdjustPosition
			// writes into this same instance.
			get
			{
				if (_structureTextState == null)
				{
					_structureTextState = new StructureTextState();
				}
				return _structureTextState;
			}
		}

		public void SetText(string text)
		{
			TaggedContentHelper.SetTextMarkup(this, text);
		}

		/// <summary>
		/// Position settings go into StructureTextState, which is created here if it was not read
		/// before.
		/// </summary>
		public void AdjustPosition(PositionSettings positionSettings)
		{
			PositionAdjuster.AdjustPosition(StructureTextState, positionSettings);
		}
	}
}

using DraneZo.Annotations;
using DraneZo.Tagged;
using DraneZo.Text;
using DraneZo.Vector;

namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Represents a logical structural element which is a cell of a table.
	/// </summary>
	public abstract class TableCellElement : TableChildElement, ITextElement, IAdjustPosition
	{
		/// <summary>
		/// Stays unset here; GetCell returns whatever is stored in this field.
		/// </summary>
		private Cell _cell;

		private Color _backgroundColor = Color.Empty;

		private BorderInfo _border;

		private bool _isNoBorder;

		private MarginInfo _margin;

		private HorizontalAlignment _alignment = HorizontalAlignment.Left;

		private TextState _defaultCellTextState;

		private bool _isWordWrapped = true;

		private VerticalAlignment _verticalAlignment = VerticalAlignment.Center;

		/// <summary>
		/// Spans start at 1, a single cell. The setters do not check the value, so zero or negative
		/// values pass through unchanged.
		/// </summary>
		private int _colSpan = 1;

		private int _rowSpan = 1;

		private StructureTextState _structureTextState;

		private TextFragment _textFragment;

		/// <summary>
		/// Gets the background color of the cell.
		/// </summary>
		public Color BackgroundColor
		{
			get
			{ return _backgroundColor; }
			set
			{ _backgroundColor = value; }
		}

		/// <summary>
		/// Gets or sets the border of the cell.
		/// </summary>
		public BorderInfo Border
		{
			get
			{ return _border; }
			set
			{ _border = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="T:DraneZo.LogicalStructure.TableCellElement" /> is without borders.
		/// </summary>
		public bool IsNoBorder
		{
			get
			{ return _isNoBorder; }
			set
			{ _isNoBorder = value; }
		}

		/// <summary>
		/// Gets or sets the margin of the cell.
		/// </summary>
		public MarginInfo Margin
		{
			get
			{ return _margin; }
			set
			{ _margin = value; }
		}

		/// <summary>
		/// Gets or sets the alignment of the cell.
		/// </summary>
		public HorizontalAlignment Alignment
		{
			get
			{ return _alignment; }
			set
			{ _alignment = value; }
		}

		/// <summary>
		/// Gets or sets the text state of the cell.
		/// </summary>
		public TextState DefaultCellTextState
		{
			get
			{
				// Created lazily so callers can set its members without a null check. After the
				// first read, this property never returns null unless null is assigned.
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
		/// Gets or sets a value indicating whether the text is wrapped.
		/// </summary>
		public bool IsWordWrapped
		{
			get
			{ return _isWordWrapped; }
			set
			{ _isWordWrapped = value; }
		}

		/// <summary>
		/// Gets or sets the vertical alignment.
		/// </summary>
		public VerticalAlignment VerticalAlignment
		{
			get
			{ return _verticalAlignment; }
			set
			{ _verticalAlignment = value; }
		}

		/// <summary>
		/// Gets or sets the number of columns that this cell spans.
		/// </summary>
		public int ColSpan
		{
			get
			{ return _colSpan; }
			set
			{ _colSpan = value; }
		}

		/// <summary>
		/// Gets or sets the number of rows that this cell spans.
		/// </summary>
		public int RowSpan
		{
			get
			{ return _rowSpan; }
			set
			{ _rowSpan = value; }
		}

		/// <summary>
		/// Gets the structure text state.
		/// </summary>
		public StructureTextState StructureTextState
		{
			get
			{
				// Created on first read and has no setter, so AdjustPosition and callers always
				// work on the same instance.
				if (_structureTextState == null)
				{
					_structureTextState = new StructureTextState();
				}
				return _structureTextState;
			}
		}

		internal TableCellElement(bly taggedContent, StructureTypeStandard structureType, IDocumentNode3 documentNode)
			: base(taggedContent, structureType, documentNode)
		{
			// A text fragment exists only for elements built without a document node. Otherwise
			// GetTextFragment returns null.
			if (documentNode == null)
			{
				_textFragment = new TextFragment();
			}
		}

		internal Cell GetCell()
		{ return _cell; }

		internal TextFragment GetTextFragment()
		{ return _textFragment; }

		/// <summary>
		/// Sets the text.
		/// </summary>
		/// <param name="text">The text.</param>
		public void SetText(string text)
		{
			StructureHelper.aywl(this, text);
		}

		/// <summary>
		/// Adjusts text position.
		/// </summary>
		/// <param name="positionSettings">The position settings.</param>
		public void AdjustPosition(PositionSettings positionSettings)
		{
			// Unlike TableElement, which stores the settings until commit, this hands them over at
			// once together with the lazily created StructureTextState.
			PositionHelper.feqi(StructureTextState, positionSettings);
		}

		internal override void ProcessStructure()
		{
			base.ProcessStructure();
		}
	}
}

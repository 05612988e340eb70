using DraneZo.Tagged;
using DraneZo.Annotations;
using DraneZo.Text;
namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Class represents logical structure table cell element.
	/// </summary>
	public abstract class TableCellElement : TableChildElement, ITextElement, IAdjustPosition
	{
		private Cell cell;

		private Color backgroundColor = Color.Empty;

		private BorderInfo border;

		private bool isNoBorder;

		private MarginInfo margin;

		private HorizontalAlignment alignment = HorizontalAlignment.Left;

		private DraneZo.Text.TextState defaultCellTextState;

		private bool isWordWrapped = true;

		private VerticalAlignment verticalAlignment = VerticalAlignment.Center;

		private int colSpan = 1;

		private int rowSpan = 1;

		private DraneZo.Text.TextFragment textFragment;

		private StructureTextState structureTextState;

		/// <summary>
		///         Gets or sets background color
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
		///         Gets or sets pdf page border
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
		///         Gets or sets a value indicating whether is no border pdf page
		/// </summary>
		/// <value>
		///   <c>true</c> if is no border; otherwise, <c>false</c>.
		/// </value>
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

		/// <summary>
		///         Gets or sets margin info
		/// </summary>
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

		/// <summary>
		///         Gets or sets horizontal alignment text in widget
		/// </summary>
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
		/// Gets or sets default text state of cell
		/// </summary>
		public DraneZo.Text.TextState DefaultCellTextState
		{
			// Created on first read, so this never returns null. Assigning null makes the next
			// read create a fresh default state.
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

		/// <summary>
		/// Gets or sets flag to activate WordWrapped
		/// </summary>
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

		/// <summary>
		/// Gets or sets vertical alignment text in widget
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
		/// Gets or sets the column span.
		/// </summary>
		/// <value>The column span.</value>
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

		/// <summary>
		/// Gets or sets the row span.
		/// </summary>
		/// <value>The row span.</value>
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

		/// <summary>
		/// Cell defaults: one column and one row of span, word wrap on, left and centred alignment,
		/// empty background. The span setters accept any value, including zero or negative.
		/// </summary>
		internal TableCellElement(ElementOwner owner, StructureTypeStandard type, PdfObject pdfObject)
			: base(owner, type, pdfObject)
		{
			// A text fragment is created only when no PDF object is given. Otherwise
			// GetTextFragment returns null.
			if (pdfObject == null)
			{
				textFragment = new DraneZo.Text.TextFragment();
			}
		}

		internal Cell GetCell()
		{
			return cell;
		}

		internal DraneZo.Text.TextFragment GetTextFragment()
		{
			return textFragment;
		}

		/// <summary> 
		/// Gets structure text state.
		/// </summary>
		public StructureTextState StructureTextState
		{
			// Created on first read and then kept, so every caller gets the same instance. There
			// is no setter to replace it.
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
		/// Sets the text.
		/// </summary>
		/// <param name="text">The text.</param>
		public void SetText(string text)
		{
			MCRElement mCRElement = McrFactory.Create(this, text);
		}

		/// <summary>
		/// Adjust text position.
		/// </summary>
		/// <param name="positionSettings"> Position adjusting settings.</param>
		public void AdjustPosition(PositionSettings positionSettings)
		{
			// Going through the property creates the text state if none exists yet, so positioning
			// works before any state is read.
			TextStatePositioner.AdjustPosition(StructureTextState, positionSettings);
		}
	}
}

/*
 * Abstract base for table cell elements that stores the cell's layout settings: background,
 * border, margins, alignment, wrapping and spans. Defaults are an empty background, left
 * horizontal and centered vertical alignment, wrapping on, and spans of 1. SetText hands text to
 * MarkedContentBuilder. Two text states are created lazily, and a TextFragment exists only for a
 * cell built without a parent.
 */
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
	public abstract class TableCellElement : TableChildElement, ITextElement
	{
		private Cell cell;

		private Color backgroundColor = Color.Empty;

		private BorderInfo border;

		private bool noBorder;

		private MarginInfo margin;

		private DraneZo.Text.TextState cellTextState;

		private HorizontalAlignment aligment = HorizontalAlignment.Left;

		private StructureTextState structureTextState;

		private bool isWordWrapped = true;

		private VerticalAlignment verticalAlignment = VerticalAlignment.Center;

		private int colspan = 1;

		private int rowspan = 1;

		private TextFragment textFragment;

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
				return noBorder;
			}
			set
			{
				noBorder = value;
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
				return aligment;
			}
			set
			{
				aligment = value;
			}
		}

		/// <summary>
		/// The getter creates an empty TextState on first read, so even after the setter is given
		/// null, the next read returns a fresh instance rather than null.
		/// </summary>
		public DraneZo.Text.TextState DefaultCellTextState
		{
			get
			{
				if (cellTextState == null)
				{
					cellTextState = new DraneZo.Text.TextState();
				}
				return cellTextState;
			}
			set
			{
				cellTextState = value;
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
				return colspan;
			}
			set
			{
				colspan = value;
			}
		}

		public int RowSpan
		{
			get
			{
				return rowspan;
			}
			set
			{
				rowspan = value;
			}
		}

		/// <summary>
		/// Has no setter: the first read creates the instance and later reads return that same
		/// object, so callers change its formatting in place.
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

		internal TableCellElement(ParentContext document, StructureTypeStandard tagType, IPdfElement parent)
			: base(document, tagType, parent)
		{
			// Only a parentless cell gets its own fragment; otherwise GetTextFragment returns
			// null.
			if (parent == null)
			{
				textFragment = new TextFragment();
			}
		}

		internal Cell GetCell()
		{
			return cell;
		}

		/// <summary>
		/// Passes this cell and the text to MarkedContentBuilder.CreateMCRElement.
		/// </summary>
		public void SetText(string text)
		{
			MarkedContentBuilder.CreateMCRElement(this, text);
		}

		internal TextFragment GetTextFragment()
		{
			return textFragment;
		}

		internal override void Prepare()
		{
			base.Prepare();
		}
	}
}

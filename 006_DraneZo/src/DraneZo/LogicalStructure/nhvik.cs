/*
 * Defines logical-structure table elements and the MarginInfo type they use. TableCellElement is
 * an abstract cell that stores layout settings: background, border, margin, alignment, spans and
 * text states. TableRowCollectionElement creates rows, and TableTRElement stores row settings and
 * creates header and data cells. Every Create method gets a new element from hagh() and attaches
 * it with AppendChild(obj, true). MarginInfo holds four side offsets and can write them to XML
 * attributes and read them back.
 */
using DraneZo.Plugins;
using DraneZo.Text;
using System;
using System.Drawing;
using System.Xml;
using DraneZo;

namespace DraneZo.LogicalStructure
{
	public abstract class TableCellElement : TableChildElement, ITextElement, DraneZo.Tagged.IAdjustPosition
	{
		private Cell cell;

		private Color backgroundColor = Color.Empty;

		private BorderInfo border;

		private bool isNoBorder;

		private MarginInfo margin;

		private HorizontalAlignment alignment = HorizontalAlignment.Left;

		private DraneZo.Text.TextState defaultCellTextState;

		private bool isWordWrapped = true;

		private StructureTextState structureTextState;

		private DraneZo.Text.TextFragment textFragment;

		/// <summary>
		/// Cells start vertically centred, unlike TableTRElement, whose verticalAlignment starts at
		/// the enum's zero value.
		/// </summary>
		private VerticalAlignment verticalAlignment = DraneZo.VerticalAlignment.Center;

		/// <summary>
		/// Both spans start at 1, and their setters accept any int without checking it.
		/// </summary>
		private int colSpan = 1;

		private int rowSpan = 1;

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

		public DraneZo.Text.TextState DefaultCellTextState
		{
			// The getter never returns null. A null value, including one stored through the
			// setter, is replaced by a new TextState on the next read.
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

		public StructureTextState StructureTextState
		{
			// This state is created on first read and cannot be replaced from outside.
			// AdjustPosition reads it, so calling AdjustPosition is enough to create it.
			get
			{
				if (structureTextState == null)
				{
					structureTextState = new StructureTextState();
				}
				return structureTextState;
			}
		}

		internal TableCellElement(bdw context, StructureTypeStandard structureType, PdfObject pdfObject)
			: base(context, structureType, pdfObject)
		{
			// A TextFragment is created only when no PdfObject is given. When one is given,
			// textFragment stays null and GetTextFragment returns null.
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

		public void SetText(string text)
		{
			// Passes this cell together with the text to xeh.fvyi.
			xeh.fvyi(this, text);
		}

		public void AdjustPosition(DraneZo.Tagged.PositionSettings positionSettings)
		{
			// Forwards the settings to amm.akoy with this cell's StructureTextState, creating that
			// state if it does not exist yet.
			amm.akoy(StructureTextState, positionSettings);
		}

		internal override void ApplyBaseOverride()
		{
			// Adds nothing to the base behaviour.
			base.ApplyBaseOverride();
		}
	}
	public abstract class TableRowCollectionElement : TableChildElement
	{
		/// <summary>
		/// Virtual, so subclasses may create rows differently. The `as` cast returns null if
		/// AppendChild returns something that is not a TableTRElement.
		/// </summary>
		public virtual TableTRElement CreateTR()
		{
			TableTRElement obj = hagh().CreateTableTRElement();
			return AppendChild(obj, true) as TableTRElement;
		}
	}
	public sealed class TableTRElement : TableChildElement
	{
		private Row row;

		private Color backgroundColor = Color.Empty;

		private BorderInfo border;

		private BorderInfo defaultCellBorder;

		/// <summary>
		/// Both heights start at 0, and the setters store any value unchecked.
		/// </summary>
		private double minRowHeight;

		private double fixedRowHeight;

		private bool isInNewPage;

		private bool isRowBroken;

		private DraneZo.Text.TextState defaultCellTextState;

		private MarginInfo defaultCellPadding;

		private VerticalAlignment verticalAlignment;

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
		/// The structure type is always TR, so callers supply only the context and the PdfObject.
		/// </summary>
		internal TableTRElement(bdw context, PdfObject pdfObject)
			: base(context, StructureTypeStandard.TR, pdfObject)
		{
		}

		internal Row GetRow()
		{
			return row;
		}

		/// <summary>
		/// Uses the same create-then-append pattern as CreateTR; CreateTD below differs only in the
		/// element type.
		/// </summary>
		public TableTHElement CreateTH()
		{
			TableTHElement obj = hagh().CreateTableTHElement();
			return AppendChild(obj, true) as TableTHElement;
		}

		public TableTDElement CreateTD()
		{
			TableTDElement obj = hagh().CreateTableTDElement();
			return AppendChild(obj, true) as TableTDElement;
		}
	}
}
namespace DraneZo
{
	public sealed partial class MarginInfo : ICloneable
	{
		private double left;

		private double right;

		private double top;

		private double bottom;

		public double Left
		{
			get
			{
				return left;
			}
			set
			{
				left = value;
			}
		}

		public double Right
		{
			get
			{
				return right;
			}
			set
			{
				right = value;
			}
		}

		public double Top
		{
			get
			{
				return top;
			}
			set
			{
				top = value;
			}
		}

		public double Bottom
		{
			get
			{
				return bottom;
			}
			set
			{
				bottom = value;
			}
		}

		/// <summary>
		/// The parameters go left, bottom, right, top. For example, new MarginInfo(1, 2, 3, 4)
		/// gives Left=1, Bottom=2, Right=3, Top=4.
		/// </summary>
		public MarginInfo(double left, double bottom, double right, double top)
		{
			this.left = left;
			this.bottom = bottom;
			this.right = right;
			this.top = top;
		}

		/// <summary>
		/// Compares each side with 0.0 through NumberHelper.fbmv and returns false at the first
		/// side that does not match. It returns true only when all four match.
		/// </summary>
		internal bool IsZero()
		{
			if (!NumberHelper.fbmv(Left, 0.0))
			{
				return false;
			}
			if (!NumberHelper.fbmv(Right, 0.0))
			{
				return false;
			}
			if (!NumberHelper.fbmv(Top, 0.0))
			{
				return false;
			}
			return NumberHelper.fbmv(Bottom, 0.0);
		}

		public object Clone()
		{
			// Copies the four double values into a new instance, so the copy shares no state with
			// this one.
			MarginInfo obj = new MarginInfo();
			obj.Left = Left;
			obj.Right = Right;
			obj.Top = Top;
			obj.Bottom = Bottom;
			return obj;
		}

		/// <summary>
		/// Returns early when IsZero holds. Otherwise it writes only the sides not exactly 0.0, so
		/// a margin of (0, 5, 0, 0) writes one attribute, Bottom.
		/// </summary>
		internal void WriteNonZeroAttributes(XmlTextWriter writer)
		{
			if (IsZero())
			{
				return;
			}
			if (Left != 0.0)
			{
				// Values are formatted with ToString() and no format provider, so the current
				// culture decides the decimal separator.
				writer.WriteAttributeString(StringTable.alfo(-1310442192), Left.ToString());
			}
			if (Right != 0.0)
			{
				writer.WriteAttributeString(StringTable.alfo(-1310442203), Right.ToString());
			}
			if (Top != 0.0)
			{
				writer.WriteAttributeString(StringTable.alfo(-1310431130), Top.ToString());
			}
			if (Bottom != 0.0)
			{
				writer.WriteAttributeString(StringTable.alfo(-1310441623), Bottom.ToString());
			}
		}

		/// <summary>
		/// Writes all four sides, even zeros, under the same attribute names as
		/// WriteNonZeroAttributes, so ReadAttributes accepts the output of either.
		/// </summary>
		internal void WriteAllAttributes(XmlTextWriter writer)
		{
			writer.WriteAttributeString(StringTable.alfo(-1310442192), Left.ToString());
			writer.WriteAttributeString(StringTable.alfo(-1310442203), Right.ToString());
			writer.WriteAttributeString(StringTable.alfo(-1310431130), Top.ToString());
			writer.WriteAttributeString(StringTable.alfo(-1310441623), Bottom.ToString());
		}

		internal void ReadAttributes(XmlReader reader)
		{
			// Visits attributes by index and leaves the reader on the last one. Unknown names are
			// ignored, and sides with no attribute keep their current values.
			int count = reader.AttributeCount;
			for (int i = 0; i < count; i++)
			{
				reader.MoveToAttribute(i);
				string name = reader.Name;
				if (name == StringTable.alfo(-1310442192))
				{
					// Each value is converted with Table.hcjq before it is stored.
					Left = Table.hcjq(reader.Value);
				}
				else if (name == StringTable.alfo(-1310442203))
				{
					Right = Table.hcjq(reader.Value);
				}
				else if (name == StringTable.alfo(-1310431130))
				{
					Top = Table.hcjq(reader.Value);
				}
				else if (name == StringTable.alfo(-1310441623))
				{
					Bottom = Table.hcjq(reader.Value);
				}
			}
		}

		/// <summary>
		/// Returns true as soon as any side is not exactly 0.0. It uses plain comparison, not the
		/// NumberHelper check that IsZero uses.
		/// </summary>
		internal bool HasAnyMargin()
		{
			if (Left != 0.0)
			{
				return true;
			}
			if (Right != 0.0)
			{
				return true;
			}
			if (Top != 0.0)
			{
				return true;
			}
			return Bottom != 0.0;
		}
	}
}

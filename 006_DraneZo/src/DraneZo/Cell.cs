/*
 * Holds one table cell's content and style, plus the layout state the table sets on it while
 * placing and drawing it. ComputeRectangle places the cell from its position, its spans and its
 * border widths. TryLayout then measures the paragraphs with ParagraphLayout2 to record content
 * height, overflow and how far layout got. BuildOperators uses that stored content height to
 * offset the content vertically, then emits the background image, the paragraphs and the borders
 * as drawing operators. WriteXml and ReadXml write and read the same attribute and element names,
 * and WriteXml leaves out values equal to the constructor defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DraneZo.Text;

namespace DraneZo
{
	/// <summary>
	/// Represents a cell of the table
	/// </summary>
	public sealed class Cell : ICloneable
	{
		/// <summary>
		/// Cell default text state for child <see cref="DraneZo.Paragraph"/> text.
		/// </summary>
		private TextState defaultCellTextState;

		/// <summary>
		/// Set by DrawBorders once an overflowing cell is drawn in a table with no repeating rows.
		/// Because it is checked before it is set, that draw keeps its top border and only later
		/// draws of this cell drop it.
		/// </summary>
		private bool topBorderHidden;

		/// <summary>
		/// Corner bits OR'ed in by SetCornerFlags and handed to Table.DrawBackground. Clone does
		/// not copy them.
		/// </summary>
		private CornerPosition roundedCorners;

		/// <summary>
		/// Contains the aligment property
		/// </summary>
		private HorizontalAlignment alignment = HorizontalAlignment.Left;

		/// <summary>
		/// Gets or sets the Horizontal alignment in the cell.
		/// </summary>
		public HorizontalAlignment Alignment
		{
			get
			{
				return alignment;
			}
			set
			{
				// Changing alignment marks the cell for layout; the flag is passed to
				// ParagraphLayout2 in both TryLayout and BuildOperators.
				SetLayoutPending(true);
				alignment = value;
			}
		}

		/// <summary>
		/// Gets or sets cell text state for childs text fragments.
		/// </summary>
		public TextState DefaultCellTextState
		{
			get
			{
				// Created on first read. WriteXml tests the field rather than this property, so a
				// state that was never touched is not written out.
				if (defaultCellTextState == null)
				{
					defaultCellTextState = new TextState();
				}
				return defaultCellTextState;
			}
			set
			{
				defaultCellTextState = value;
			}
		}

		private bool isOverrideByFragment;

		/// <summary>
		/// Gets or sets if override(true) shared property from fragment (fragment.isOverridedByCell)
		/// </summary>
		public bool IsOverrideByFragment
		{
			get
			{
				return isOverrideByFragment;
			}
			set
			{
				isOverrideByFragment = value;
			}
		}

		/// <summary>
		/// Index of the first paragraph layout has not reached, stored after each TryLayout and
		/// BuildOperators call.
		/// </summary>
		private int paragraphIndex;

		internal int GetParagraphIndex()
		{
			return paragraphIndex;
		}

		private void SetParagraphIndex(int index)
		{
			paragraphIndex = index;
		}

		private bool isWordWrapped;

		/// <summary>
		/// In true create autoWordWrapping for <see cref="TextFragment"/>;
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

		private Rectangle rectangle;

		/// <summary>
		/// Gets the rectangle in which cells located
		/// </summary>
		internal Rectangle GetRectangle()
		{
			return rectangle;
		}

		internal void SetRectangle(Rectangle rect)
		{
			rectangle = rect;
		}

		private VerticalAlignment verticalAlignment;

		/// <summary>
		/// Gets or sets the Vertical alignment in the cell.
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

		private int colSpan;

		/// <summary>
		/// Gets or sets the number of columns that this cell spans.
		/// </summary>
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

		private int rowSpan;

		/// <summary>
		/// Gets or sets the number of rows that this cell spans.
		/// </summary>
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

		private double width;

		/// <summary>
		/// Gets the width of cell
		/// </summary>
		public double Width
		{
			get
			{
				return width;
			}
		}

		internal void SetWidth(double value)
		{
			width = value;
		}

		private double contentHeight;

		internal double GetContentHeight()
		{
			return contentHeight;
		}

		internal void SetContentHeight(double value)
		{
			contentHeight = value;
		}

		private bool overflowing;

		internal bool IsOverflowing()
		{
			return overflowing;
		}

		internal void SetOverflowing(bool value)
		{
			overflowing = value;
		}

		private bool repeated;

		internal bool IsRepeated()
		{
			return repeated;
		}

		internal void SetRepeated(bool value)
		{
			repeated = value;
		}

		private bool leftEdge;

		internal bool IsLeftEdge()
		{
			return leftEdge;
		}

		internal void SetLeftEdge(bool value)
		{
			leftEdge = value;
		}

		private bool rightEdge;

		internal bool IsRightEdge()
		{
			return rightEdge;
		}

		internal void SetRightEdge(bool value)
		{
			rightEdge = value;
		}

		/// <summary>
		/// Only an anchored cell extends its rectangle back over the rows and columns it spans in
		/// ComputeRectangle.
		/// </summary>
		private bool anchored;

		internal bool IsAnchored()
		{
			return anchored;
		}

		internal void SetAnchored(bool value)
		{
			anchored = value;
		}

		/// <summary>
		/// Sizing the cells in the specified rectangle area in page.
		/// </summary>
		/// <param name="rect">Rectangle area</param>
		public Cell(Rectangle rect) : this()
		{
			SetRectangle(rect);
		}

		/// <summary>
		/// Constructor for cell class. Establish most default properties
		/// </summary>
		public Cell()
		{
			// These defaults match the values WriteXml omits, so a freshly built cell writes no
			// attributes.
			BackgroundColor = Color.Empty;
			this.Paragraphs = new Paragraphs();
			VerticalAlignment = VerticalAlignment.Center;
			IsWordWrapped = true;
			ColSpan = 1;
			RowSpan = 1;
		}

		/// <summary>
		/// Measuring pass: lays the paragraphs out between top and bottom without keeping the
		/// operators, and records overflow, content height, continuation and paragraph index.
		/// Returns whether content is left over.
		/// </summary>
		internal bool TryLayout(Table table, Page page, double bottom, double top, bool isMeasuring)
		{
			List<Operator> operators = new List<Operator>();
			var layout = new ParagraphLayout2(
				page,
				Paragraphs,
				operators,
				GetRectangle().Width,
				GetRectangle().Height,
				Margin,
				GetRectangle().LLX,
				top,
				IsWordWrapped,
				true,
				isMeasuring,
				table.GetBreakPending(),
				Alignment,
				IsLayoutPending(),
				VerticalAlignment,
				bottom,
				table);

			// Overflow needs both a failed layout and paragraphs still left; a failed layout that
			// reached the last paragraph does not count.
			bool isOverflowing = !layout.Layout() && layout.GetCurrentIndex() < Paragraphs.Count;
			SetOverflowing(isOverflowing);
			// Height used from the top of the rectangle down to where layout stopped, e.g. URY 700
			// and end Y 640 give 60. BuildOperators uses it for vertical offsets.
			SetContentHeight(GetRectangle().URY - layout.GetEndY());
			SetContinued(layout.IsAtStart());
			SetParagraphIndex(layout.GetCurrentIndex());
			return IsOverflowing();
		}

		private bool layoutPending;

		internal bool IsLayoutPending()
		{
			return layoutPending;
		}

		internal void SetLayoutPending(bool value)
		{
			layoutPending = value;
		}

		private bool noBorder;

		/// <summary>
		/// Gets or Sets if this cell has a border
		/// </summary>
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

		private MarginInfo margin;

		/// <summary>
		/// Gets shadows of margin info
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

		private BorderInfo border;

		/// <summary>
		/// Gets or sets the border info of a cell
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

		private Color backgroundColor;

		/// <summary>
		/// Gets or sets the color to fill the cell with the color. Set to Color.Empty for no color.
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

		private string backgroundImageFile;

		[Obsolete("Property was expanded please use BackgroundImage")]
		public string BackgroundImageFile
		{
			get
			{
				return backgroundImageFile;
			}
			set
			{
				backgroundImageFile = value;
			}
		}

		private Image backgroundImage;

		public Image BackgroundImage
		{
			get
			{
				return backgroundImage;
			}
			set
			{
				backgroundImage = value;
			}
		}

		/// <summary>
		/// The collection with the content of this cell
		/// </summary>
		private Paragraphs paragraphs;

		/// <summary>
		/// Gets or sets the collection of this cell
		/// </summary>
		public Paragraphs Paragraphs
		{
			get
			{
				return paragraphs;
			}
			set
			{
				paragraphs = value;
			}
		}

		private bool continued;

		internal bool IsContinued()
		{
			return continued;
		}

		internal void SetContinued(bool value)
		{
			continued = value;
		}

		/// <summary>
		/// Works on a clone of Border so the cell's own BorderInfo is not changed by the per-draw
		/// edits below.
		/// </summary>
		private void DrawBorders(List<Operator> operators, Table table)
		{
			if (IsNoBorder)
			{
				return;
			}
			var borderInfo = Border;
			Rectangle rect = GetRectangle();
			if (borderInfo != null)
			{
				var clonedBorder = borderInfo.Clone() as BorderInfo;
				if (topBorderHidden)
				{
					clonedBorder.Top = null;
				}
				// With no repeating rows, an overflowing cell drops its bottom border so the part
				// continued on the next page has no line between the pieces.
				if (IsOverflowing() && table.RepeatingRowsCount == 0)
				{
					topBorderHidden = IsOverflowing();
					clonedBorder.Bottom = null;
				}
				// On the table's outer edges the side line is dropped from the cell and the
				// rectangle is widened by that line width instead; the rectangle is cloned first
				// so the stored one stays as it is.
				if (IsRightEdge() && clonedBorder.Right != null)
				{
					rect = rect.Clone() as Rectangle;
					rect.URX = rect.URX + clonedBorder.Right.LineWidth;
					clonedBorder.Right = null;
				}
				if (IsLeftEdge() && clonedBorder.Left != null)
				{
					rect = rect.Clone() as Rectangle;
					rect.LLX = rect.LLX - clonedBorder.Left.LineWidth;
					clonedBorder.Left = null;
				}
				borderInfo = clonedBorder;
			}
			Table.DrawBorder(borderInfo, new Point(rect.LLX, GetRectangle().URY), new Point(rect.URX, rect.LLY), operators, BorderCornerStyle.None);
		}

		/// <summary>
		/// Fills only when a color is set. Edge cells widen the fill by their outer border widths,
		/// matching DrawBorders. The height passed is LLY minus URY, so it is negative, e.g. LLY
		/// 600 and URY 700 give -100.
		/// </summary>
		internal void DrawBackground(List<Operator> operators, double radius)
		{
			if (BackgroundColor != Color.Empty)
			{
				float rightWidth = 0, leftWidth = 0;
				if (Border != null)
				{
					if (IsRightEdge() && Border.Right != null)
					{
						rightWidth = Border.Right.LineWidth;
					}
					if (IsLeftEdge() && Border.Left != null)
					{
						leftWidth = Border.Left.LineWidth;
					}
				}
				Table.DrawBackground(new Point(GetRectangle().LLX - leftWidth, GetRectangle().URY), GetRectangle().URX - GetRectangle().LLX + rightWidth + leftWidth, GetRectangle().LLY - GetRectangle().URY, BackgroundColor, operators, roundedCorners, radius);
			}
		}

		/// <summary>
		/// Drawing order sets stacking: the background image first, then the paragraph content,
		/// then the borders on top.
		/// </summary>
		internal List<Operator> BuildOperators(Table table, Page page, double rowHeight, bool removeRendered)
		{
			List<Operator> operators = new List<Operator>();
			if (BackgroundImage != null)
			{
				System.IO.Stream imageStream;
				// Without a stream, the image is read from its resolved file path. The finally
				// block disposes only a stream opened here, never the image's own stream.
				if (BackgroundImage.ImageStream == null)
				{
					imageStream = File.OpenRead(Image.ResolveFilePath(BackgroundImage.File));
				}
				else
				{
					imageStream = BackgroundImage.ImageStream;
				}
				ImageExportSettings settings = new ImageExportSettings();
				settings.SetOutputStream(imageStream);
				try
				{
					List<Operator> imageOperators = page.CreateImageOperators(settings, GetRectangle(), null, new CompositingParameters(BlendMode.Normal), true, null, false, 0);
					operators.AddRange(imageOperators);
				}
				finally
				{
					if (imageStream != BackgroundImage.ImageStream)
					{
						imageStream.Dispose();
					}
				}
			}
			double offset = 0;
			VerticalAlignment layoutAlignment = VerticalAlignment.Top;
			// Centered content moves down by half the free space, e.g. rowHeight 100 and content
			// 60 give offset 20. Bottom alignment gives 40. Zero content height, meaning nothing
			// was measured, leaves the offset at 0.
			if (VerticalAlignment == VerticalAlignment.Center && rowHeight > GetContentHeight() && GetContentHeight() != 0)
			{
				offset = (rowHeight - GetContentHeight()) / 2;
			}

			if (VerticalAlignment == VerticalAlignment.Bottom && rowHeight > GetContentHeight() && GetContentHeight() != 0)
			{
				offset = rowHeight - GetContentHeight();
			}

			double height = GetContentHeight();
			// A cell spanning rows uses its whole rectangle height and lets the layout do the
			// vertical alignment itself, so the offset computed above is discarded.
			if (RowSpan != 1)
			{
				height = GetRectangle().Height;
				layoutAlignment = VerticalAlignment;
				offset = 0;
			}

			// The argument slot that TryLayout fills with isMeasuring gets !removeRendered here.
			var layout = new ParagraphLayout2(page, this.Paragraphs, operators,
				GetRectangle().Width,
				height,
				Margin,
				GetRectangle().LLX,
				GetRectangle().URY - offset,
				IsWordWrapped,
				false,
				!( removeRendered),
				table.GetBreakPending(),
				Alignment, IsLayoutPending(), layoutAlignment, GetRectangle().LLY, table);
			var finished = layout.Layout();

			SetParagraphIndex(layout.GetCurrentIndex());

			// After a finished layout, the paragraphs layout went through are removed from the
			// cell. The count check keeps RemoveRange within the list.
			if (finished && removeRendered && this.Paragraphs.Count >= layout.GetCurrentIndex())
			{
				this.Paragraphs.RemoveRange(0, layout.GetCurrentIndex());
			}
			DrawBorders(operators, table);
			return operators;
		}

        /// <summary>
        /// Applies specified changes to all <see cref="TextFragment"/> paragraphs in the cell paragraphs.
        /// </summary>
        /// <param name="cellTextState">Text state with changes.</param>
        internal void ApplyTextState(DraneZo.Text.TextState cellTextState)
        {
            // Only TextFragment paragraphs take the changes; tables, images and other paragraphs
            // are skipped.
            foreach (var par in this.Paragraphs)
            {
                if (!(par is DraneZo.Text.TextFragment))
                {
                    continue;
                }
                ((DraneZo.Text.TextFragment)par).TextState.ApplyChangesFrom(cellTextState);
            }
        }

        /// <summary>
        /// Returns the first Table among the paragraphs, or null when there are none or none is a
        /// Table.
        /// </summary>
        internal Table GetNestedTable()
        {
            if (this.Paragraphs.Count == 0)
            {
                return null;
            }

            foreach (var p in this.Paragraphs)
            {
                if (!(p is Table subTable))
                {
                    continue;
                }

                return subTable;
            }

            return null;
        }

		/// <summary>
		/// Paragraphs are cloned, TextFragments with their segments, while BackgroundImage is
		/// shared by reference. Rectangle, layout state and corner flags are not copied.
		/// </summary>
		public object Clone()
		{
			Cell cell = new Cell();
			cell.IsNoBorder = IsNoBorder;
			cell.RowSpan = RowSpan;
			cell.ColSpan = ColSpan;
			cell.SetWidth(Width);
			cell.SetRepeated(IsRepeated());
			cell.SetAnchored(IsAnchored());
			cell.VerticalAlignment = VerticalAlignment;
			cell.IsWordWrapped = IsWordWrapped;
			cell.IsOverrideByFragment = IsOverrideByFragment;
			// The default text state is shared by reference, not cloned, so changes through either
			// cell affect both.
			cell.defaultCellTextState = defaultCellTextState;
			cell.Alignment = Alignment;
			// Must follow the Alignment assignment, whose setter marks layout as pending; this
			// restores the source's actual flag.
			cell.SetLayoutPending(IsLayoutPending());
			cell.BackgroundImage = BackgroundImage;
			cell.BackgroundColor = BackgroundColor;
			cell.SetLeftEdge(IsLeftEdge());
			cell.SetRightEdge(IsRightEdge());
			if (Margin != null)
			{
				cell.Margin = Margin.Clone() as MarginInfo;
			}
			if (Border != null)
			{
				cell.Border = Border.Clone() as BorderInfo;
			}
			for (int i = 0; i < Paragraphs.Count; i++)
			{
				if (Paragraphs[i] is TextFragment)
				{
					cell.Paragraphs.Add((Paragraphs[i] as TextFragment).CloneWithSegments() as BaseParagraph);
				}
				else
				{
					cell.Paragraphs.Add(Paragraphs[i].Clone() as BaseParagraph);
				}
			}
			return cell;
		}

        /// <summary>
        /// index/length are the row index and row count, idx/idxLength the cell index and cell
        /// count in that row. With 3 rows of 4 cells, row 0 cell 0 gets TopLeft and row 2 cell 3
        /// gets BottomRight. A one-row, one-cell table gets all four. Bits accumulate across calls.
        /// </summary>
        internal void SetCornerFlags(int index, int length, int idx, int idxLength)
        {
            if (index == 0 && idx == 0)
            {
                roundedCorners |= CornerPosition.TopLeft;
            }

            if (index == 0 && idx == idxLength - 1)
            {
                roundedCorners |= CornerPosition.TopRight;
            }

            if (index == length - 1 && idx == idxLength - 1)
            {
                roundedCorners |= CornerPosition.BottomRight;
            }

            if (index == length - 1 && idx == 0)
            {
                roundedCorners |= CornerPosition.BottomLeft;
            }
        }

		/// <summary>
		/// Builds the rectangle inside the cell's borders. A spanning anchored cell stretches up
		/// over earlier rows and left over earlier cells. For example, xPos 100, Width 50, borders
		/// 1 on each side and spannedWidth 80 give LLX 21 and URX 149.
		/// </summary>
		internal void ComputeRectangle(double xPos, double yPos, Row row, Table table, int i, double rowHeight)
		{
			int jj;
			int j;
			int index = table.Rows.IndexOf(row);
			if (table.CornerStyle == BorderCornerStyle.Round)
			{
				SetCornerFlags(index, table.Rows.Count, i, row.Cells.Count);
			}
			double left = 0.0, right = 0.0, top = 0.0;
			if (Border != null)
			{
				left = Table.GetBorderSideWidth(Border.Left);
				right = Table.GetBorderSideWidth(Border.Right);
				top = Table.GetBorderSideWidth(Border.Top);
			}
			double spannedHeight = 0.0;
			double spannedWidth = 0.0;
			if (RowSpan > 1 && IsAnchored())
			{
				// Adds the heights of the RowSpan-1 rows above this one, e.g. RowSpan 3 at row 5
				// adds rows 4 and 3. Negative indexes are skipped. A row below RepeatingRowsCount
				// counts only when that count is at least 2.
				for (jj = index - 1; jj > index - RowSpan; jj--)
				{
					if ((jj >= 0)
						&&
						((jj >= table.RepeatingRowsCount) ||
						(table.RepeatingRowsCount >= 2))
						)
					{
						spannedHeight += table.Rows[jj].GetTotalHeight();
					}
				}
			}
			if (ColSpan > 1 && IsAnchored())
			{
				// Adds the widths of the ColSpan-1 cells to the left in the same row, skipping
				// indexes below zero.
				for (j = i - 1; j > i - ColSpan; j--)
				{
					if (j >= 0)
					{
						spannedWidth += table.Rows[index].Cells[j].Width;
					}
				}
			}

			SetRectangle(new Rectangle(xPos + left - spannedWidth, yPos + spannedHeight - top, xPos + Width - right, yPos - top - rowHeight, true));
		}

		/// <summary>
		/// Writes only attributes that differ from the constructor defaults. Child elements follow
		/// in a fixed order: Border, Margin, BackgroundImage, DefaultCellTextState, then the
		/// paragraphs.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer)
		{
			writer.WriteStartElement("Cell");
			if (IsNoBorder)
			{
				writer.WriteAttributeString("NoBorder", IsNoBorder.ToString());
			}
			if (BackgroundColor != Color.Empty)
			{
				writer.WriteAttributeString("BackgroundColor", BackgroundColor.ToString());
			}
			if (Alignment != HorizontalAlignment.Left)
			{
				writer.WriteAttributeString("Alignment", Alignment.ToString());
			}
			if (VerticalAlignment != VerticalAlignment.Center)
			{
				writer.WriteAttributeString("VerticalAlignment", VerticalAlignment.ToString());
			}
			if (!IsWordWrapped)
			{
				writer.WriteAttributeString("IsWordWrapped", IsWordWrapped.ToString());
			}
			if (ColSpan != 1)
			{
				writer.WriteAttributeString("ColSpan", ColSpan.ToString());
			}
			if (RowSpan != 1)
			{
				writer.WriteAttributeString("RowSpan", RowSpan.ToString());
			}
			if (Border != null)
			{
				writer.WriteStartElement("Border");
				Border.WriteXml(writer);
				writer.WriteEndElement();
			}
			if (Margin != null)
			{
				writer.WriteStartElement("Margin");
				Margin.WriteNonZeroAttributes(writer);
				writer.WriteEndElement();
			}
			if (BackgroundImage != null)
			{
				// Renames the image element so ReadXml can tell it apart from an image paragraph.
				BackgroundImage.SetElementName("BackgroundImage");
				BackgroundImage.WriteXml(writer);
			}
			if (defaultCellTextState != null)
			{
				DefaultCellTextState.WriteXml(writer, "DefaultCellTextState");
			}
			foreach (BaseParagraph current in Paragraphs)
			{
				current.WriteXml(writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads the attributes first, then child elements, until the end tag of a Cell or Row.
		/// Enum.Parse and Convert throw on values they cannot parse.
		/// </summary>
		internal void ReadXml(XmlReader reader)
		{
			for (int attributeIndex = 0; attributeIndex < reader.AttributeCount; attributeIndex++)
			{
				reader.MoveToAttribute(attributeIndex);
				string name = reader.Name;
				switch (name)
				{
					case "NoBorder":
						IsNoBorder = Convert.ToBoolean(reader.Value);
						break;
					case "BackgroundColor":
						BackgroundColor = Color.Parse(reader.Value);
						break;
					case "Alignment":
						Alignment = (HorizontalAlignment)Enum.Parse(Alignment.GetType(), reader.Value);
						break;
					case "VerticalAlignment":
						VerticalAlignment = (VerticalAlignment)Enum.Parse(VerticalAlignment.GetType(), reader.Value);
						break;
					case "IsWordWrapped":
						IsWordWrapped = Convert.ToBoolean(reader.Value);
						break;
					case "ColSpan":
						ColSpan = Convert.ToInt32(reader.Value);
						break;
					case "RowSpan":
						RowSpan = Convert.ToInt32(reader.Value);
						break;
				}
			}
			bool skipRead = false;
			// When a child reader has already moved onto the next node, skipRead stops the loop
			// from calling Read again and skipping that node.
			while (skipRead || reader.Read())
			{
				skipRead = false;
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
						{
							string name = reader.Name;
							switch (name)
							{
								case "BackgroundImage":
									BackgroundImage = new Image();
									BackgroundImage.ReadXml(reader);
									skipRead = true;
									break;
								case "Border":
									Border = new BorderInfo();
									Border.ReadXml(reader);
									skipRead = true;
									break;
								case "DefaultCellTextState":
									DefaultCellTextState = new TextState();
									DefaultCellTextState.ReadXml(reader);
									skipRead = true;
									break;
								case "Margin":
									Margin = new MarginInfo();
									// Margin reads only its attributes and leaves the reader in
									// place, so the loop reads on normally.
									Margin.ReadAttributes(reader);
									break;
								default:
									{
										// Any other element is taken as a paragraph tag. An
										// unrecognized name ends reading of this cell at once,
										// without consuming the rest of it.
										BaseParagraph baseParagraph = ParagraphLayout2.CreateByTagName(reader.Name);
										if (baseParagraph == null)
										{
											return;
										}
										baseParagraph.ReadXml(reader);
										// An image paragraph that stops on an end element keeps
										// that node, so a closing Cell or Row tag there still ends
										// the loop.
										if (reader.NodeType == XmlNodeType.EndElement && baseParagraph is Image)
										{
											skipRead = true;
										}
										Paragraphs.Add(baseParagraph);
										break;
									}
							}
							break;
						}
					case XmlNodeType.EndElement:
						if (reader.Name == "Cell" || reader.Name == "Row")
						{
							return;
						}
						break;
				}
			}
		}
	}
}

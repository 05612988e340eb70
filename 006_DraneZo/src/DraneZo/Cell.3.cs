/*
 * Holds one table cell's settings, paragraphs and per-page layout state, and turns them into
 * drawing operators. A table first calls CalculateRectangle to place the cell, then
 * LayoutPartially to measure how much content fits. RenderOnPage then draws the background image
 * and content, and finally DrawBorder. What these steps record (bounds, content height, consumed
 * paragraph count, more-content flag, corner flags) is read by the later steps and by the owning
 * table. Clone copies the cell's settings, and ReadXml and WriteXml move them to and from XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo;

public sealed class Cell : ICloneable
{
	/// <summary>
	/// Created on first read of DefaultCellTextState; WriteXml tests this field directly so an
	/// unused state is not written.
	/// </summary>
	private DraneZo.Text.TextState defaultCellTextState;

	/// <summary>
	/// Set by DrawBorder once a cell is split across pages, so the next rendering omits the top
	/// border.
	/// </summary>
	private bool continuesFromPreviousPage;

	/// <summary>
	/// Filled by MarkRoundedCorners and passed to the background drawing so that only outer corners
	/// get rounded.
	/// </summary>
	private CornerFlags cornerFlags;

	/// <summary>
	/// Set by the Alignment setter, so a cell alignment assigned even to Left still counts as
	/// explicit during layout.
	/// </summary>
	private bool alignmentOverridden;

	private bool isNoBorder;

	private MarginInfo margin;

	private BorderInfo border;

	private Color backgroundColor;

	private string backgroundImageFile;

	private Image backgroundImage;

	private HorizontalAlignment alignment = HorizontalAlignment.Left;

	private bool isOverrideByFragment;

	private Paragraphs paragraphs;

	/// <summary>
	/// How many leading paragraphs the last layout or render consumed, as reported by the
	/// annotator's dyfi.
	/// </summary>
	private int consumedParagraphCount;

	private bool hasOverflow;

	private bool isWordWrapped;

	private Rectangle bounds;

	private VerticalAlignment verticalAlignment;

	private int colSpan;

	private int rowSpan;

	private double width;

	private double contentHeight;

	private bool hasMoreContent;

	private bool isFirstInRow;

	private bool skipsLeftBorder;

	private bool skipsRightBorder;

	private bool isSpanning;

	public Cell(Rectangle rect)
		: this()
	{
		SetBounds(rect);
	}

	/// <summary>
	/// Defaults here match the values WriteXml leaves out (Center, wrapped, spans of 1), so an
	/// omitted attribute reads back as the same value.
	/// </summary>
	public Cell()
	{
		BackgroundColor = Color.Empty;
		Paragraphs = new Paragraphs();
		VerticalAlignment = VerticalAlignment.Center;
		IsWordWrapped = true;
		ColSpan = 1;
		RowSpan = 1;
	}

	internal bool IsAlignmentOverridden()
	{
		return alignmentOverridden;
	}

	internal void SetAlignmentOverridden(bool value)
	{
		alignmentOverridden = value;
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

	public HorizontalAlignment Alignment
	{
		get
		{
			return alignment;
		}
		set
		{
			SetAlignmentOverridden(value: true);
			alignment = value;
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

	internal int GetConsumedParagraphCount()
	{
		return consumedParagraphCount;
	}

	private void SetConsumedParagraphCount(int ind)
	{
		consumedParagraphCount = ind;
	}

	internal bool HasOverflow()
	{
		return hasOverflow;
	}

	internal void SetHasOverflow(bool isBroken)
	{
		hasOverflow = isBroken;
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

	internal Rectangle GetBounds()
	{
		return bounds;
	}

	internal void SetBounds(Rectangle v)
	{
		bounds = v;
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

	public double Width => width;

	internal void SetWidth(double value)
	{
		width = value;
	}

	internal double GetContentHeight()
	{
		return contentHeight;
	}

	internal void SetContentHeight(double value)
	{
		contentHeight = value;
	}

	internal bool HasMoreContent()
	{
		return hasMoreContent;
	}

	internal void SetHasMoreContent(bool value)
	{
		hasMoreContent = value;
	}

	internal bool IsFirstInRow()
	{
		return isFirstInRow;
	}

	internal void SetFirstInRow(bool value)
	{
		isFirstInRow = value;
	}

	internal bool SkipsLeftBorder()
	{
		return skipsLeftBorder;
	}

	internal void SetSkipsLeftBorder(bool value)
	{
		skipsLeftBorder = value;
	}

	internal bool SkipsRightBorder()
	{
		return skipsRightBorder;
	}

	internal void SetSkipsRightBorder(bool value)
	{
		skipsRightBorder = value;
	}

	internal bool IsSpanning()
	{
		return isSpanning;
	}

	internal void SetSpanning(bool value)
	{
		isSpanning = value;
	}

	internal bool LayoutPartially(Table table, Page page, double lastCalcYPos, double top, bool isBroken)
	{
		List<Operator> operators = new List<Operator>();
		// calcDims is true here, so this pass measures the content without removing paragraphs.
		HyperlinkAnnotator annotator = new HyperlinkAnnotator(page, Paragraphs, operators, GetBounds().Width, GetBounds().Height, Margin, GetBounds().LLX, top, IsWordWrapped, calcDims: true, isBroken, table.hivw(), Alignment, IsAlignmentOverridden(), VerticalAlignment, lastCalcYPos, table);
		// More content remains only when dygl is false and fewer paragraphs were consumed than
		// exist; e.g. 2 of 5 consumed gives true.
		bool num = !annotator.dygl() && annotator.dyfi() < Paragraphs.Count;
		SetHasMoreContent(num);
		// Content height is the top edge minus the y position dyfe reached; e.g. URY 700 and 620
		// give 80.
		SetContentHeight(GetBounds().URY - annotator.dyfe());
		SetHasOverflow(annotator.dyfg());
		SetConsumedParagraphCount(annotator.dyfi());
		return HasMoreContent();
	}

	/// <summary>
	/// Only TextFragment paragraphs take the changes; tables, images and other paragraph types are
	/// left as they are.
	/// </summary>
	internal void ApplyTextStateToFragments(DraneZo.Text.TextState defaultState)
	{
		foreach (BaseParagraph paragraph in Paragraphs)
		{
			DraneZo.Text.TextFragment textFragment = paragraph as DraneZo.Text.TextFragment;
			if (textFragment != null)
			{
				textFragment.TextState.ApplyChangesFrom(defaultState);
			}
		}
	}

	private void DrawBorder(List<Operator> operators, Table owner)
	{
		if (IsNoBorder)
		{
			return;
		}
		BorderInfo borderInfo = Border;
		Rectangle rectangle = GetBounds();
		if (borderInfo != null)
		{
			// Works on a copy so that dropping edges for page splits never alters the cell's own
			// Border.
			BorderInfo obj = borderInfo.Clone() as BorderInfo;
			borderInfo = obj;
			if (continuesFromPreviousPage)
			{
				obj.Top = null;
			}
			// Bottom edge is left open only when content continues and no header rows repeat. The
			// flag set here makes the next page's rendering drop the top edge.
			if (HasMoreContent() && owner.RepeatingRowsCount == 0)
			{
				continuesFromPreviousPage = HasMoreContent();
				obj.Bottom = null;
			}
			// For a skipped side, the rectangle is widened by that line's width and the line is
			// removed, so the neighbouring cell's border covers the seam.
			if (SkipsRightBorder() && obj.Right != null)
			{
				rectangle = rectangle.Clone() as Rectangle;
				rectangle.URX += obj.Right.LineWidth;
				obj.Right = null;
			}
			if (SkipsLeftBorder() && obj.Left != null)
			{
				rectangle = rectangle.Clone() as Rectangle;
				rectangle.LLX -= obj.Left.LineWidth;
				obj.Left = null;
			}
		}
		// The top y comes from the unmodified bounds; the widened rectangle changes only the x
		// extents and the bottom.
		Table.hiwr(borderInfo, new Point(rectangle.LLX, GetBounds().URY), new Point(rectangle.URX, rectangle.LLY), operators, BorderCornerStyle.None);
	}

	internal void DrawBackground(List<Operator> resOperators, double top)
	{
		// An empty color means no background, so nothing is emitted.
		if (BackgroundColor != Color.Empty)
		{
			float num = 0f;
			float num2 = 0f;
			if (Border != null)
			{
				if (SkipsRightBorder() && Border.Right != null)
				{
					num = Border.Right.LineWidth;
				}
				if (SkipsLeftBorder() && Border.Left != null)
				{
					num2 = Border.Left.LineWidth;
				}
			}
			// Widens the fill by the same skipped-border widths as DrawBorder. For example, LLX
			// 100 with a 2-point skipped left line starts at 98. The height is passed as LLY minus
			// URY.
			Table.hiwt(new Point(GetBounds().LLX - num2, GetBounds().URY), GetBounds().URX - GetBounds().LLX + num + num2, GetBounds().LLY - GetBounds().URY, BackgroundColor, resOperators, cornerFlags, top);
		}
	}

	internal List<Operator> RenderOnPage(Table table, Page page, double top, bool canModify)
	{
		List<Operator> list = new List<Operator>();
		// A file-based image is opened here, but a stream the image already holds is used as is.
		if (BackgroundImage != null)
		{
			System.IO.Stream imageStream;
			if (BackgroundImage.ImageStream == null)
			{
				imageStream = System.IO.File.OpenRead(Image.hgim(BackgroundImage.File));
			}
			else
			{
				imageStream = BackgroundImage.ImageStream;
			}
			ImageResource imageResource = new ImageResource();
			imageResource.cfzf(imageStream);
			try
			{
				List<Operator> list2 = page.hhwx(imageResource, GetBounds(), null, new CompositingParameters(BlendMode.Normal), isBackgroundImage: true, null, isTemporaryShading: false, 0);
				list.AddRange(list2);
			}
			finally
			{
				// Disposes only the stream opened above; a stream owned by BackgroundImage stays
				// open for later use.
				if (imageStream != BackgroundImage.ImageStream)
				{
					imageStream.Dispose();
				}
			}
		}
		double num = 0.0;
		// Offset shifts content down inside the row height; e.g. top 100 and content 40 give 30
		// for Center and 60 for Bottom. A zero content height leaves the offset at 0.
		if (VerticalAlignment == VerticalAlignment.Center && top > GetContentHeight() && GetContentHeight() != 0.0)
		{
			num = (top - GetContentHeight()) / 2.0;
		}
		if (VerticalAlignment == VerticalAlignment.Bottom && top > GetContentHeight() && GetContentHeight() != 0.0)
		{
			num = top - GetContentHeight();
		}
		VerticalAlignment verticalAlignment = VerticalAlignment.Top;
		double num2 = GetContentHeight();
		// Row-spanning cells lay out over their full bounds height and apply their own vertical
		// alignment in the annotator, so the manual offset is dropped. Other cells pass Top,
		// because the offset already positions them.
		if (RowSpan != 1)
		{
			num2 = GetBounds().Height;
			verticalAlignment = VerticalAlignment;
			num = 0.0;
		}
		HyperlinkAnnotator annotator = new HyperlinkAnnotator(page, Paragraphs, list, GetBounds().Width, num2, Margin, GetBounds().LLX, GetBounds().URY - num, IsWordWrapped, calcDims: false, !canModify, table.hivw(), Alignment, IsAlignmentOverridden(), verticalAlignment, GetBounds().LLY, table);
		bool num3 = annotator.dygl();
		SetConsumedParagraphCount(annotator.dyfi());
		// Once the page is committed (canModify), the consumed paragraphs are removed so the next
		// page continues with the rest.
		if (num3 && canModify && Paragraphs.Count >= annotator.dyfi())
		{
			Paragraphs.RemoveRange(0, annotator.dyfi());
		}
		// Border is drawn last so it sits over the background and content.
		DrawBorder(list, table);
		return list;
	}

	/// <summary>
	/// Returns the first Table among the paragraphs, or null when none exists.
	/// </summary>
	internal Table GetNestedTable()
	{
		if (Paragraphs.Count == 0)
		{
			return null;
		}
		foreach (BaseParagraph paragraph in Paragraphs)
		{
			Table table = paragraph as Table;
			if (table != null)
			{
				return table;
			}
		}
		return null;
	}

	public object Clone()
	{
		// Layout state such as bounds, content height, consumed count and corner flags is not
		// copied, so the clone starts unplaced.
		Cell cell = new Cell();
		cell.IsNoBorder = IsNoBorder;
		cell.RowSpan = RowSpan;
		cell.ColSpan = ColSpan;
		cell.SetWidth(Width);
		cell.SetFirstInRow(IsFirstInRow());
		cell.SetSpanning(IsSpanning());
		cell.VerticalAlignment = VerticalAlignment;
		cell.IsWordWrapped = IsWordWrapped;
		cell.IsOverrideByFragment = IsOverrideByFragment;
		cell.defaultCellTextState = defaultCellTextState;
		// The Alignment setter always marks alignment as overridden, so the next line must restore
		// the source's flag afterwards.
		cell.Alignment = Alignment;
		cell.SetAlignmentOverridden(IsAlignmentOverridden());
		// Background image and default text state are the same instances as the source's, while
		// margin, border and paragraphs are cloned.
		cell.BackgroundImage = BackgroundImage;
		cell.BackgroundColor = BackgroundColor;
		cell.SetSkipsLeftBorder(SkipsLeftBorder());
		cell.SetSkipsRightBorder(SkipsRightBorder());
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
			if (Paragraphs[i] is DraneZo.Text.TextFragment textFragment)
			{
				// Text fragments are copied with their segments, and other paragraphs use their
				// own Clone.
				cell.Paragraphs.Add(textFragment.CloneWithSegments() as BaseParagraph);
			}
			else
			{
				cell.Paragraphs.Add(Paragraphs[i].Clone() as BaseParagraph);
			}
		}
		return cell;
	}

	/// <summary>
	/// Flags are OR-ed, so a one-row, one-cell table gets all four corners.
	/// </summary>
	internal void MarkRoundedCorners(int rowInd, int allRows, int cellInd, int allCells)
	{
		if (rowInd == 0 && cellInd == 0)
		{
			cornerFlags |= CornerFlags.IsTopLeftCell;
		}
		if (rowInd == 0 && cellInd == allCells - 1)
		{
			cornerFlags |= CornerFlags.IsTopRightCell;
		}
		if (rowInd == allRows - 1 && cellInd == allCells - 1)
		{
			cornerFlags |= CornerFlags.IsBottomRightCell;
		}
		if (rowInd == allRows - 1 && cellInd == 0)
		{
			cornerFlags |= CornerFlags.IsBottomLeftCell;
		}
	}

	internal void CalculateRectangle(double value, double currentRowPos, Row row, Table table, int cellInd, double rowBottom)
	{
		int num = table.Rows.IndexOf(row);
		if (table.CornerStyle == BorderCornerStyle.Round)
		{
			MarkRoundedCorners(num, table.Rows.Count, cellInd, row.Cells.Count);
		}
		double num2 = 0.0;
		double num3 = 0.0;
		double num4 = 0.0;
		if (Border != null)
		{
			num2 = Table.hiwo(Border.Left);
			num3 = Table.hiwo(Border.Right);
			num4 = Table.hiwo(Border.Top);
		}
		double num5 = 0.0;
		double num6 = 0.0;
		if (RowSpan > 1 && IsSpanning())
		{
			// Adds the heights of the rows above that this cell spans. For example, RowSpan 3 at
			// row index 5 adds rows 4 and 3. Repeating header rows are skipped unless there are at
			// least two of them.
			for (int num7 = num - 1; num7 > num - RowSpan; num7--)
			{
				if (num7 >= 0 && (num7 >= table.RepeatingRowsCount || table.RepeatingRowsCount >= 2))
				{
					num5 += table.Rows[num7].himt();
				}
			}
		}
		if (ColSpan > 1 && IsSpanning())
		{
			// Adds the widths of the cells to the left that this cell spans. For example, ColSpan
			// 2 at index 4 adds cell 3's width, which moves the left edge left by that amount.
			for (int num8 = cellInd - 1; num8 > cellInd - ColSpan; num8--)
			{
				if (num8 >= 0)
				{
					num6 += table.Rows[num].Cells[num8].Width;
				}
			}
		}
		// Left and right edges are moved inward by the border widths and the top moved down by the
		// top border width. The bottom is the row position minus the top border and rowBottom.
		SetBounds(new Rectangle(value + num2 - num6, currentRowPos + num5 - num4, value + Width - num3, currentRowPos - num4 - rowBottom, _draw: true));
	}

	internal void WriteXml(XmlTextWriter writer)
	{
		// Attributes are written only when they differ from the constructor defaults, which keeps
		// the output small and matches ReadXml's fallbacks.
		writer.WriteStartElement("Cell");
		if (IsNoBorder)
		{
			writer.WriteAttributeString("IsNoBorder", IsNoBorder.ToString());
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
			Border.WriteBorderXml(writer);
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
			// The element name is set before writing so the image is written under BackgroundImage
			// rather than as a paragraph.
			BackgroundImage.hgil("BackgroundImage");
			BackgroundImage.WriteXmlRepresentation(writer);
		}
		if (defaultCellTextState != null)
		{
			DefaultCellTextState.WriteXml(writer, "DefaultCellTextState");
		}
		foreach (BaseParagraph paragraph in Paragraphs)
		{
			paragraph.WriteXmlRepresentation(writer);
		}
		writer.WriteEndElement();
	}

	internal void ReadXml(XmlReader reader)
	{
		// Attributes are read first, while the reader is still on the Cell element; child elements
		// are read after.
		int attributeCount = reader.AttributeCount;
		for (int i = 0; i < attributeCount; i++)
		{
			reader.MoveToAttribute(i);
			switch (reader.Name)
			{
			case "IsNoBorder":
				IsNoBorder = Convert.ToBoolean(reader.Value);
				break;
			case "BackgroundColor":
				BackgroundColor = Color.Parse(reader.Value);
				break;
			case "Alignment":
				// Goes through the setter, so a stored alignment is marked as overridden.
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
		// The flag means a child reader already moved onto the next node, so another Read would
		// skip one. The Margin case leaves it false, so Read advances past the margin element.
		bool flag = false;
		while (flag || reader.Read())
		{
			flag = false;
			switch (reader.NodeType)
			{
			case XmlNodeType.Element:
			{
				switch (reader.Name)
				{
				case "BackgroundImage":
					BackgroundImage = new Image();
					BackgroundImage.ReadXmlRepresentation(reader);
					flag = true;
					continue;
				case "Border":
					Border = new BorderInfo();
					Border.ReadBorderXml(reader);
					flag = true;
					continue;
				case "DefaultCellTextState":
					DefaultCellTextState = new DraneZo.Text.TextState();
					DefaultCellTextState.ReadXml(reader);
					flag = true;
					continue;
				case "Margin":
					Margin = new MarginInfo();
					Margin.ReadAttributes(reader);
					continue;
				}
				// Any other element name is resolved to a paragraph type; an unknown name ends
				// reading of this cell.
				BaseParagraph baseParagraph = HyperlinkAnnotator.dyfq(reader.Name);
				if (baseParagraph == null)
				{
					return;
				}
				baseParagraph.ReadXmlRepresentation(reader);
				// An image paragraph that stops on an end element is already on the next node to
				// handle, so the next Read is skipped.
				if (reader.NodeType == XmlNodeType.EndElement && baseParagraph is Image)
				{
					flag = true;
				}
				Paragraphs.Add(baseParagraph);
				break;
			}
			case XmlNodeType.EndElement:
			{
				string name = reader.Name;
				// Reading stops at the end of this Cell, or at an enclosing Extended element.
				if (name == "Cell" || name == "Extended")
				{
					return;
				}
				break;
			}
			}
		}
	}
}

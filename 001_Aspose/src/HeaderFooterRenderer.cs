/*
 * Lays out header or footer text and images as lines inside a page rectangle, then draws them. The
 * constructor works out that rectangle in points from the page setup and starts with one empty
 * line. AddCell and AddImage append to the last line, and cell runs wrap onto a new line when they
 * overflow the width. contentSize tracks the widest line and the summed heights. Arrange runs
 * after all content is added: it trims trailing runs, positions each line by the two alignments
 * and draws it.
 */
using System;

internal sealed class HeaderFooterRenderer
{
	/// <summary>
	/// Lines in top-to-bottom order. The constructor seeds one line, so the last entry exists for
	/// AddCell and AddImage until Release.
	/// </summary>
	protected System.Collections.ArrayList lines;

	[FieldFlag]
	protected DrawingElement drawing;

	[FieldFlag]
	protected CellContext cellContext;

	/// <summary>
	/// Width of the widest line and the sum of all line heights; Arrange uses the height for bottom
	/// alignment.
	/// </summary>
	protected System.Drawing.SizeF contentSize;

	/// <summary>
	/// Rectangle in points between the side margins and the header and footer margins; wrapping and
	/// alignment both use it.
	/// </summary>
	protected System.Drawing.RectangleF area;

	internal double[] weights;

	internal float ScaleFactor;

	internal Aspose.Cells.TextAlignmentType horizontalAlignment;

	internal Aspose.Cells.TextAlignmentType verticalAlignment;

	internal ShapeVisitor shapeVisitor;

	internal WorkbookRenderer renderer;

	public HeaderFooterRenderer(CellPainter painter, CellContext context, RenderOptions options, Aspose.Cells.PageSetup pageSetup, Aspose.Cells.TextAlignmentType horizontal, Aspose.Cells.TextAlignmentType vertical, Aspose.Cells.Workbook workbook, double pageWidth, double pageHeight, ShapeVisitor visitor)
	{
		shapeVisitor = visitor;
		lines = new System.Collections.ArrayList();
		NewLine();
		drawing = painter.Drawing;
		renderer = painter.Renderer;
		cellContext = context;
		horizontalAlignment = horizontal;
		verticalAlignment = vertical;
		// When header and footer scale with the document, runs take the options' scale; otherwise
		// they are laid out at scale 1.
		if (pageSetup.IsHFScaleWithDoc)
		{
			weights = options.SampleWeights;
			ScaleFactor = options.GetScale();
		}
		else
		{
			weights = options.SampleValues;
			ScaleFactor = 1f;
		}
		// Inches become points at 72 per inch, so a 0.75 inch margin gives 54 points. Without
		// margin alignment, both sides use a fixed 54 points.
		float left;
		if (pageSetup.IsHFAlignMargins)
		{
			left = (float)pageSetup.LeftMarginInch * 72f;
		}
		else
		{
			left = 54f;
		}
		// Header and footer margins are held to at least 1 point, so a zero margin still keeps the
		// area 1 point from the page edge.
		float headerMargin = System.Math.Max((float)pageSetup.HeaderMarginInch * 72f, 1f);
		float footerMargin = System.Math.Max((float)pageSetup.FooterMarginInch * 72f, 1f);
		float right;
		if (pageSetup.IsHFAlignMargins)
		{
			right = (float)pageSetup.RightMarginInch * 72f;
		}
		else
		{
			right = 54f;
		}
		System.Drawing.PointF origin = new System.Drawing.PointF(left, headerMargin);
		// For example, an 8.5 by 11 inch page with 54 point sides and 36 point header and footer
		// margins gives a 504 by 720 point area.
		System.Drawing.SizeF size = new System.Drawing.SizeF((float)(pageWidth * 72.0 - (double)left - (double)right), (float)(pageHeight * 72.0 - (double)headerMargin - (double)footerMargin));
		area = new System.Drawing.RectangleF(origin, size);
	}

	/// <summary>
	/// Unlike AddCell and AddImage, this updates contentSize incrementally instead of remeasuring
	/// every line.
	/// </summary>
	public void AddLine(TextLine line)
	{
		lines.Add(line);
		contentSize.Height += line.Height;
		if (contentSize.Width < line.Width)
		{
			contentSize.Width = line.Width;
		}
	}

	public TextLine NewLine()
	{
		TextLine line = new TextLine();
		lines.Add(line);
		return line;
	}

	private System.Drawing.SizeF MeasureLines()
	{
		System.Drawing.SizeF size = System.Drawing.SizeF.Empty;
		foreach (TextLine line in lines)
		{
			if (size.Width < line.Width)
			{
				size.Width = line.Width;
			}
			size.Height += line.Height;
		}
		return size;
	}

	public void AddCell(RichTextRun run, bool noWrap)
	{
		TextLine line = (TextLine)lines[lines.Count - 1];
		TextRunLayout layout;
		bool rightToLeft = BidiUtil.IsRightToLeft(run.Text);
		// Text that is, or contains, right-to-left characters is split into reordered runs. Each
		// run gets a font name from the string table, and all of them go on the current line
		// without a wrap check.
		if (rightToLeft || BidiUtil.ContainsRightToLeft(run.Text))
		{
			BidiAlgorithm bidi = new BidiAlgorithm();
			foreach (RichTextRun part in bidi.ReorderText(run, rightToLeft))
			{
				part.font.Name = StringTable.Get(-301431080);
				line.Add(new TextRunLayout(part, shapeVisitor, ScaleFactor, weights));
			}
			contentSize = MeasureLines();
			return;
		}
		layout = new TextRunLayout(run, shapeVisitor, ScaleFactor, weights);
		if (!noWrap && line.HasItems() && line.Width + layout.OffsetY > area.Width)
		{
			line = NewLine();
			// If the wrapped run begins with a given table string, its leading whitespace is
			// trimmed and the layout rebuilt so the measured size fits the trimmed text.
			if (run.Text != null && run.Text.StartsWith(StringTable.Get(-301352415)))
			{
				run.Text = run.Text.TrimStart();
				layout = new TextRunLayout(run, shapeVisitor, ScaleFactor, weights);
			}
		}
		line.Add(layout);
		// Remeasured over all lines, since an earlier line may still be the widest.
		contentSize = MeasureLines();
	}

	public void AddImage(System.IO.MemoryStream stream, System.Drawing.RectangleF bounds, System.Drawing.SizeF size)
	{
		((TextLine)lines[lines.Count - 1]).Add(new ImageStreamPainter(stream, bounds, size));
		contentSize = MeasureLines();
	}

	public void Arrange()
	{
		if (HasTrailingSpace())
		{
			TrimTrailingSpaces();
		}
		Aspose.Cells.TextAlignmentType alignment;
		float x = 0f;
		float y = 0f;
		// Top starts at the area top, and Bottom at area.Bottom minus the total content height.
		// Any other vertical alignment leaves y at 0.
		alignment = verticalAlignment;
		switch (alignment)
		{
		case Aspose.Cells.TextAlignmentType.Top:
			y = area.Top;
			break;
		case Aspose.Cells.TextAlignmentType.Bottom:
			y = area.Bottom - contentSize.Height;
			break;
		}
		foreach (TextLine line in lines)
		{
			// Center example: left 54, width 504 and a line of 100 give x = 54 + 252 - 50 = 256.
			// Other horizontal alignments keep the previous line's x, which starts at 0.
			alignment = horizontalAlignment;
			switch (alignment)
			{
			case Aspose.Cells.TextAlignmentType.Left:
				x = area.Left;
				break;
			case Aspose.Cells.TextAlignmentType.Center:
				x = area.Left + (area.Width / 2f - line.Width / 2f);
				break;
			case Aspose.Cells.TextAlignmentType.Right:
				x = area.Right - line.Width;
				break;
			}
			line.Draw(drawing, new System.Drawing.PointF(x, y));
			y += line.Height;
		}
	}

	/// <summary>
	/// Walks lines from last to first, skipping zero-width lines. It removes trailing runs whose
	/// text is null, empty or equal to a table string, subtracting each removed OffsetY from the
	/// line width. It stops a line at other text. On a non-text item it returns at once, without
	/// remeasuring.
	/// </summary>
	private void TrimTrailingSpaces()
	{
		for (int num = lines.Count - 1; num >= 0; num--)
		{
			TextLine line = (TextLine)lines[num];
			if (!(line.Width == 0f))
			{
				for (int num2 = line.GetItems().Count - 1; num2 >= 0; num2--)
				{
					object item = line.GetItems()[num2];
					if (!(item is TextRunLayout))
					{
						return;
					}
					string text = ((TextRunLayout)item).Run.Text;
					if (!string.IsNullOrEmpty(text) && !text.Equals(StringTable.Get(-301352415)))
					{
						break;
					}
					line.GetItems().RemoveAt(num2);
					line.Width -= ((TextRunLayout)item).OffsetY;
				}
			}
		}
		contentSize = MeasureLines();
	}

	/// <summary>
	/// True only when the last item of the last line is a text run equal to the table string. With
	/// several lines that is enough. With one line, some item on it must also use a different font
	/// from that run, and any non-text item gives false.
	/// </summary>
	private bool HasTrailingSpace()
	{
		if (lines == null || lines.Count == 0)
		{
			return false;
		}
		TextLine line = (TextLine)lines[lines.Count - 1];
		if (!line.HasItems())
		{
			return false;
		}
		object item = line.GetItems()[line.GetItems().Count - 1];
		if (!(item is TextRunLayout))
		{
			return false;
		}
		TextRunLayout layout = (TextRunLayout)item;
		if (!layout.Run.Text.Equals(StringTable.Get(-301352415)))
		{
			return false;
		}
		if (lines.Count > 1)
		{
			return true;
		}
		Aspose.Cells.Font font = layout.Run.font;
		for (int num = lines.Count - 1; num >= 0; num--)
		{
			line = (TextLine)lines[lines.Count - 1];
			for (int num2 = line.GetItems().Count - 1; num2 >= 0; num2--)
			{
				object other = line.GetItems()[num2];
				if (!(other is TextRunLayout))
				{
					return false;
				}
				if (!SameFont(((TextRunLayout)other).Run.font, font))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Fonts match only when name, double size, style and ARGB color are all equal.
	/// </summary>
	private static bool SameFont(Aspose.Cells.Font first, Aspose.Cells.Font second)
	{
		if (first.Name.Equals(second.Name) && first.DoubleSize == second.DoubleSize && first.GetStyle() == second.GetStyle())
		{
			return first.ArgbColor == second.ArgbColor;
		}
		return false;
	}

	/// <summary>
	/// Drops the references. AddCell, AddImage and Arrange all read lines, so the instance must not
	/// be used afterwards.
	/// </summary>
	internal void Release()
	{
		lines = null;
		drawing = null;
		renderer = null;
	}
}

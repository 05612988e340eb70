/*
 * Contains several independent internal types that have no calls between them. An XML reader walks
 * one part element by element and fills a SheetCopyState that it registers with the source
 * workbook's pivot link collection. A binary reader loads a whole stream and splits it into byte
 * ranges using a big-endian offset table. A shape renderer builds scroll outlines from one size
 * value and draws text inside them. The remaining types encode curve domain parameters as a DER
 * sequence, fold formula arguments into a boolean, and lay out a binary formula-cell record.
 */
using System;
using System.Drawing;
using System.IO;
using Aspose.Cells;
using Org.BouncyCastle.Math;

/// <summary>
/// Each ReadSheet call replaces the state field with a fresh SheetCopyState, so the Read methods
/// below fill whichever state the current call created. One instance reads parts one after another,
/// never interleaved.
/// </summary>
internal sealed class WorksheetReader3
{
	private string sourceName;

	[FieldFlag]
	private WorkbookLoadContext context;

	[FieldFlag]
	private PivotLinkCollection links;

	[FieldFlag]
	private SheetCopyState state;

	private string format;

	[FieldFlag]
	private WorksheetCollection worksheets;

	/// <summary>
	/// Takes the worksheets and their pivot link collection once, so every state created by later
	/// ReadSheet calls goes into the same collection.
	/// </summary>
	internal WorksheetReader3(WorkbookLoadContext workbookContext, string name, string formatText)
	{
		format = formatText;
		context = workbookContext;
		sourceName = name;
		worksheets = workbookContext.SourceWorkbook.Worksheets;
		links = worksheets.GetPivotLinks();
	}

	internal void ReadSheet(XmlTokenReader reader)
	{
		// The state is registered before any parsing; if ValidateRoot throws, it stays in the
		// collection with only Format set.
		state = new SheetCopyState(links);
		state.Format = format;
		links.AddItem(state);
		ValidateRoot(reader);
		// This return comes before ReadRootAttributes, so an empty root element adds a state whose
		// root attributes are never read.
		if (reader.IsEmptyElement())
		{
			return;
		}
		if (reader.GetQualifiedName() == StringTable.Get(-301166634) && reader.GetNodeType() == NodeKind2.Element)
		{
			ReadRootAttributes(reader);
		}
		// Read moves from the root onto its content. AdvanceToStart then stops on each child start
		// element, and the loop ends when it returns false.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.Get(-301079723))
			{
				ReadPivotTables(reader);
			}
			else if (reader.GetQualifiedName() == StringTable.Get(-301123118))
			{
				ReadSelection(reader);
			}
			else if (reader.GetQualifiedName() == StringTable.Get(-301166800))
			{
				ReadFilterState(reader);
			}
			else if (reader.GetQualifiedName() == StringTable.Get(-301125070))
			{
				// The title is kept as raw XML markup, and only when the element has content; an
				// empty title leaves Title unchanged.
				if (!reader.IsEmptyElement())
				{
					state.Title = reader.ToXmlString();
				}
			}
			else
			{
				// Unrecognised children are skipped whole, so the loop resumes at the next sibling
				// instead of inside foreign markup.
				reader.SkipElementContent();
			}
		}
	}

	private void ReadFilterState(XmlTokenReader reader)
	{
		// The worksheet is looked up from the state as filled so far, which by this point includes
		// the root attributes.
		Worksheet worksheet = TimelineConverters.FindMatchingWorksheet(state);
		state.Sheet = new AutoFilterState(worksheet);
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.Get(-301129542))
				{
					state.Sheet.Id = reader.ReadValueInt(1);
				}
				else if (text == StringTable.Get(-301379500))
				{
					state.Sheet.Index = reader.ReadValueInt(1);
				}
				else if (text == StringTable.Get(-301357850))
				{
					state.Sheet.Name = reader.ReadValueString();
				}
				else if (text == StringTable.Get(-301424802))
				{
					state.Sheet.Caption = reader.ReadValueString();
				}
				else if (text == StringTable.Get(-301120937))
				{
					state.Sheet.Enabled = reader.ReadValueBool(true);
				}
			}
			// ResetToRoot follows the attribute walk so that the IsEmptyElement and Read calls
			// below act on the element rather than its last attribute.
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			reader.MoveToContent();
			if (reader.GetQualifiedName() == StringTable.Get(-301142509))
			{
				AutoFilter autoFilter = state.Sheet.GetFilter();
				// Filter content is written into the object returned by GetFilter on the
				// AutoFilterState created above, not into a detached copy made here.
				SheetLoader3.ReadAutoFilter(reader, autoFilter, FilterCategory.None);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Reads only the attributes and leaves the reader on the element, so the caller moves on with
	/// Read. Unknown attributes are ignored, and missing ones leave the settings at their defaults.
	/// </summary>
	private void ReadFilterSettings(XmlTokenReader reader, PivotFilterSettings settings)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.Get(-301166818))
				{
					settings.isVisible = reader.ReadValueBool(true);
				}
				else if (text == StringTable.Get(-301166727))
				{
					settings.index = reader.ReadValueInt(1);
				}
				else if (text == StringTable.Get(-301166747))
				{
					settings.rank = reader.ReadValueInt(1);
				}
				else if (text == StringTable.Get(-301107802))
				{
					settings.ownerIndex = reader.ReadValueInt(1);
				}
				else if (text == StringTable.Get(-301166772))
				{
					// The filter kind is parsed from the raw attribute text by PivotValueConverter
					// rather than read as a number or flag.
					settings.filterKind = PivotValueConverter.ParsePivotFilterType(reader.GetValue());
				}
			}
			reader.ResetToRoot();
		}
	}

	private void ReadSelection(XmlTokenReader reader)
	{
		// An empty selection element is consumed without creating Options, so later code sees
		// Options as it was before this call.
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		state.Options = new PivotFilterSettings();
		ReadFilterSettings(reader, state.Options);
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			reader.MoveToContent();
			if (reader.GetQualifiedName() == StringTable.Get(-301161720))
			{
				// Each matching child creates a new DateRange, so a repeated element replaces the
				// earlier one instead of merging with it.
				state.Options.labelData = new DateRange();
				ReadDateRange(reader, state.Options.labelData);
			}
			else if (reader.GetQualifiedName() == StringTable.Get(-301167437))
			{
				state.Options.valueData = new DateRange();
				ReadDateRange(reader, state.Options.valueData);
			}
			else if (reader.GetQualifiedName() == StringTable.Get(-301125070))
			{
				if (!reader.IsEmptyElement())
				{
					state.Options.caption = reader.ToXmlString();
				}
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// A missing start or end attribute leaves that date at the DateRange default. The final skip
	/// consumes the element and any children, so the caller's loop continues at the next sibling.
	/// </summary>
	private void ReadDateRange(XmlTokenReader reader, DateRange range)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.Get(-301119417))
				{
					range.StartDate = DateTimeHelper.ParseDateTimeText(reader.GetValue());
				}
				else if (text == StringTable.Get(-301119049))
				{
					range.EndDate = DateTimeHelper.ParseDateTimeText(reader.GetValue());
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}

	/// <summary>
	/// Only children with the expected name become entries, each through ReadPivotTable; any other
	/// child is skipped whole.
	/// </summary>
	private void ReadPivotTables(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			reader.MoveToContent();
			if (reader.GetQualifiedName() == StringTable.Get(-301161869))
			{
				ReadPivotTable(reader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadPivotTable(XmlTokenReader reader)
	{
		// The reference is added before its attributes are read, so an element without attributes
		// still produces an entry with default SheetIndex and Name.
		PivotTableReference reference = new PivotTableReference();
		state.GetEntries().Add(reference);
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.Get(-301161886))
				{
					reference.SheetIndex = reader.ReadValueInt(1);
				}
				else if (text == StringTable.Get(-301357850))
				{
					reference.Name = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}

	/// <summary>
	/// When called from ReadSheet the empty-element branch is never taken, because ReadSheet has
	/// already returned for an empty root.
	/// </summary>
	private void ReadRootAttributes(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.Get(-301357850))
				{
					state.Prefix = reader.ReadValueString();
				}
				else if (text == StringTable.Get(-301124815))
				{
					state.Suffix = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
	}

	private void ValidateRoot(XmlTokenReader reader)
	{
		// MoveToContent passes over leading non-content nodes, so the check applies to the first
		// real element.
		reader.MoveToContent();
		if (reader.GetNodeType() != NodeKind2.Element || reader.GetQualifiedName() != StringTable.Get(-301166634))
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.Get(-301149001));
		}
	}
}
/// <summary>
/// Parses a binary image whose header holds an 8-byte ASCII signature at offset 60, a big-endian
/// 16-bit entry count at 76, and, from offset 78, one 8-byte record per entry. Only the first 4
/// bytes of each record, a big-endian offset, are used.
/// </summary>
internal class StreamDirectoryReader
{
	private byte[] data;

	public string signature;

	public ushort entryCount;

	public TimeInterval[] intervals;

	public ArchiveEntryBase[] entries;

	protected StreamDirectoryReader(Stream stream)
	{
		// The whole stream is loaded into memory; Stream.Length requires a seekable stream.
		data = new byte[stream.Length];
		stream.Read(data, 0, data.Length);
		Parse();
	}

	protected void Parse()
	{
		// 78 bytes is the smallest header that still contains the entry count at offsets 76–77.
		if (data.Length < 78)
		{
			throw new InvalidDataException("The file header is truncated.");
		}
		signature = System.Text.Encoding.ASCII.GetString(data, 60, 8);
		entryCount = BinaryHelper2.ReadUInt16BE(data, 76);
		// The count is promoted to int before multiplying, so even 65535 entries (524280 bytes)
		// cannot overflow; zero entries are rejected.
		if (entryCount == 0 || 78 + entryCount * 8 > data.Length)
		{
			throw new InvalidDataException("The record table is invalid.");
		}
		intervals = new TimeInterval[(int)entryCount];
		for (int i = 0; i < entryCount; i++)
		{
			intervals[i] = new TimeInterval();
		}
		intervals[0].StartTicks = BinaryHelper2.ReadUInt32BE(data, 78);
		if (intervals[0].StartTicks < 0 || intervals[0].StartTicks > data.Length)
		{
			throw new InvalidDataException("The record table is invalid.");
		}
		// Offsets must not decrease and must stay within the data, and each entry ends where the
		// next one starts. For example, count 2, offsets 100 and 250, and 400 bytes of data give
		// the ranges 100–250 and 250–400.
		for (int j = 1; j < entryCount; j++)
		{
			long offset = BinaryHelper2.ReadUInt32BE(data, 78 + j * 8);
			if (offset < intervals[j - 1].StartTicks || offset > data.Length)
			{
				throw new InvalidDataException("The record table is invalid.");
			}
			intervals[j].StartTicks = offset;
			intervals[j - 1].EndTicks = offset;
		}
		// The last entry always runs to the end of the data, because the table stores no separate
		// end offset.
		intervals[entryCount - 1].EndTicks = data.Length;
	}

	/// <summary>
	/// Slices from the entry's start for the length given by GetDuration. An index at or above
	/// entryCount throws IndexOutOfRangeException from the array access.
	/// </summary>
	protected byte[] ReadEntry(uint index)
	{
		return BinaryHelper2.SliceBytes(data, intervals[index].StartTicks, intervals[index].GetDuration());
	}
}
/// <summary>
/// Draws a scroll-like autoshape from five paths built by BuildScrollPath, then draws its text
/// inside the area left free by the rolled edges.
/// </summary>
internal sealed class ShapeTextRenderer : ShapeBase
{
	internal ShapeTextRenderer(RenderContext context, float offsetX, float offsetY, ShapeOptions2 shape)
		: base(context, offsetX, offsetY, shape)
	{
	}

	internal override void RenderShape()
	{
		float left = RenderContext2.GetLeft();
		float top = RenderContext2.GetTop();
		float width = RenderContext2.GetWidth();
		float height = RenderContext2.GetHeight();
		RectangleF rect = new RectangleF(left, top, width, height);
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		graphicsPath.AddRectangle(rect);
		// The rectangle path only shapes the main brush. The second brush, made with the extra
		// arguments 0.8 and 0, fills the two shade parts.
		System.Drawing.Brush brush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), graphicsPath);
		System.Drawing.Brush brush2 = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), rect, 0.8f, 0f);
		LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
		System.Drawing.Drawing2D.GraphicsPath bodyPath = BuildScrollPath(left, top, width, height, 0);
		System.Drawing.Drawing2D.GraphicsPath rollPath = BuildScrollPath(left, top, width, height, 1);
		System.Drawing.Drawing2D.GraphicsPath rollShadePath = BuildScrollPath(left, top, width, height, 2);
		System.Drawing.Drawing2D.GraphicsPath endPath = BuildScrollPath(left, top, width, height, 3);
		System.Drawing.Drawing2D.GraphicsPath endShadePath = BuildScrollPath(left, top, width, height, 4);
		// All fills come before all outlines, so no fill covers a stroke drawn earlier.
		if (!RenderContext2.GetLeftHandle().IsNoFill())
		{
			GraphicsCanvas.FillPath(brush, bodyPath);
			GraphicsCanvas.FillPath(brush, rollPath);
			GraphicsCanvas.FillPath(brush, endPath);
			GraphicsCanvas.FillPath(brush2, rollShadePath);
			GraphicsCanvas.FillPath(brush2, endShadePath);
		}
		if (!RenderContext2.GetRightHandle().IsNoLine())
		{
			GraphicsCanvas.DrawPath(pen, bodyPath);
			GraphicsCanvas.DrawPath(pen, rollPath);
			GraphicsCanvas.DrawPath(pen, rollShadePath);
			GraphicsCanvas.DrawPath(pen, endPath);
			GraphicsCanvas.DrawPath(pen, endShadePath);
		}
		// Every path, brush and pen created above is disposed here on the normal path; RenderText
		// allocates nothing that needs this.
		bodyPath.Dispose();
		rollPath.Dispose();
		rollShadePath.Dispose();
		endPath.Dispose();
		endShadePath.Dispose();
		brush.Dispose();
		brush2.Dispose();
		graphicsPath.Dispose();
		pen.Dispose();
		// Text is drawn last so that it sits on top of the filled shape.
		RenderText();
	}

	internal override void RenderText()
	{
		RectangleF rectangleF = RenderContext2.GetRectangle();
		if (!RenderContext2.GetRightHandle().IsNoLine())
		{
			// Shrinks the box by half the line weight on each side so text stays clear of the
			// outline stroke.
			rectangleF.Inflate((0f - RenderContext2.GetRightHandle().GetWeight()) / 2f, (0f - RenderContext2.GetRightHandle().GetWeight()) / 2f);
		}
		float margin = ShapeGeometry.GetFontMarginUnit(RenderContext2.GetFont());
		// Left and Top alignments move the box right by the font margin. Right and Bottom narrow
		// it by the same amount, and other alignments leave it unchanged.
		switch (RenderContext2.GetHorizontalAlignment())
		{
		case TextAlignmentType.Left:
		case TextAlignmentType.Top:
			rectangleF.X += margin;
			break;
		case TextAlignmentType.Bottom:
		case TextAlignmentType.Right:
			rectangleF.Width -= margin;
			break;
		}
		int height = RenderContext2.GetFont().Height;
		// A box shorter than one text line grows to the font height and stays centred. For
		// example, height 10 with font height 16 gives shift 3, so Y moves up 3 and the height
		// becomes 16.
		if (rectangleF.Height < (float)height)
		{
			float shift = ((float)height - rectangleF.Height) / 2f;
			rectangleF = new RectangleF(rectangleF.X, rectangleF.Y - shift, rectangleF.Width, height);
		}
		if (RenderContext2.GetText().Equals(StringTable.Get(-301373166)))
		{
			return;
		}
		float scrollSize = 0f;
		// The roll size is the frame's first adjust value, or 13630 when there is no frame or no
		// adjust values, times the shorter side, divided by ShapeScale. BuildScrollPath uses the
		// same formula, so text and outline agree.
		scrollSize = ((RenderContext2.GetFrame() == null) ? (13630f * ((RenderContext2.GetWidth() > RenderContext2.GetHeight()) ? RenderContext2.GetHeight() : RenderContext2.GetWidth()) / ShapeScale) : ((RenderContext2.GetFrame().AdjustValues.Count <= 0) ? (13630f * ((RenderContext2.GetWidth() > RenderContext2.GetHeight()) ? RenderContext2.GetHeight() : RenderContext2.GetWidth()) / ShapeScale) : Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) * ((RenderContext2.GetWidth() > RenderContext2.GetHeight()) ? RenderContext2.GetHeight() : RenderContext2.GetWidth()) / ShapeScale));
		// The text keeps clear of the rolls on both sides. For example, with a roll size of 10 the
		// box moves 15 right and loses 30 of width, and moves 10 down and loses 20 of height.
		rectangleF.X += scrollSize + 5f;
		rectangleF.Width -= 2f * (scrollSize + 5f);
		rectangleF.Y += scrollSize;
		rectangleF.Height -= 2f * scrollSize;
		ShapeGeometry.DrawTextBox(GraphicsCanvas, RenderContext2, rectangleF, RenderContext2.GetText(), RenderContext2.GetOrientation(), RenderContext2.GetFont(), RenderContext2.GetFontColor(), RenderContext2.GetHorizontalAlignment(), RenderContext2.GetVerticalAlignment(), RenderContext2.GetTextDirection());
	}

	/// <summary>
	/// Returns one of five parts for the given part number: 0 body, 1 roll, 2 roll shade, 3 end,
	/// anything else end shade. It always computes the roll size r from RenderContext2's own width
	/// and height, whatever size is passed in.
	/// </summary>
	private System.Drawing.Drawing2D.GraphicsPath BuildScrollPath(float left, float top, float width, float height, int part)
	{
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		float scrollSize = 0f;
		scrollSize = ((RenderContext2.GetFrame() == null) ? (13630f * ((RenderContext2.GetWidth() > RenderContext2.GetHeight()) ? RenderContext2.GetHeight() : RenderContext2.GetWidth()) / ShapeScale) : ((RenderContext2.GetFrame().AdjustValues.Count <= 0) ? (13630f * ((RenderContext2.GetWidth() > RenderContext2.GetHeight()) ? RenderContext2.GetHeight() : RenderContext2.GetWidth()) / ShapeScale) : Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) * ((RenderContext2.GetWidth() > RenderContext2.GetHeight()) ? RenderContext2.GetHeight() : RenderContext2.GetWidth()) / ShapeScale));
		float r = scrollSize;
		// In kinds 1 and 4 the roll runs along the top edge, and in kinds 2 and 3 along the
		// bottom; kinds 4 and 3 mirror kinds 1 and 2 left to right. Any other Kind returns an
		// empty path.
		switch (RenderContext2.Kind)
		{
		case 1:
		{
			if (part == 0)
			{
				graphicsPath.AddArc(left + r, top, r, r, 0f, -180f);
				graphicsPath.AddLine(left + r, top + r / 2f, left + r, top + height - r / 2f);
				graphicsPath.AddArc(left, top + height - r, r, r, 0f, 90f);
				// StartFigure keeps the curled corner and the main sheet as separate figures, so
				// the path does not join them with a stray connecting line.
				graphicsPath.StartFigure();
				graphicsPath.AddLine(left + r / 2f, top + height, left + width - r * 1.5f, top + height);
				graphicsPath.AddArc(left + width - 2f * r, top + height - r, r, r, 90f, -90f);
				graphicsPath.AddLine(left + width - r, top + height - r / 2f, left + width - r, top + r);
				graphicsPath.AddArc(left + r * 1.25f, top + r / 2f, r / 2f, r / 2f, 90f, 180f);
				graphicsPath.AddLine(left + r * 1.5f, top + r / 2f, left + 2f * r, top + r / 2f);
			}
			else if (part == 1)
			{
				graphicsPath.AddArc(left + r, top, r, r, -90f, 180f);
				graphicsPath.StartFigure();
				graphicsPath.AddLine(left + r * 1.5f, top + r, left + width - r / 2f, top + r);
				graphicsPath.AddArc(left + width - r, top, r, r, 90f, -180f);
				graphicsPath.AddLine(left + width - r / 2f, top, left + r * 1.5f, top);
			}
			else if (part == 2)
			{
				graphicsPath.AddArc(left + r, top, r, r, 0f, 90f);
				graphicsPath.AddArc(left + r * 1.25f, top + r / 2f, r / 2f, r / 2f, 90f, 180f);
				// CloseFigure seals the shade crescent between the two arcs so that it fills as a
				// closed region.
				graphicsPath.CloseFigure();
			}
			else if (part == 3)
			{
				graphicsPath.AddArc(left + 0.25f * r, top + height - r, r / 2f, r / 2f, -90f, 180f);
				graphicsPath.StartFigure();
				graphicsPath.AddLine(left + r / 2f, top + height - r / 2f, left + r, top + height - r / 2f);
				graphicsPath.AddLine(left + r, top + height - r / 2f, left + r, top + height - r);
				graphicsPath.AddLine(left + r, top + height - r, left + r / 2f, top + height - r);
			}
			else
			{
				graphicsPath.AddArc(left + 0.25f * r, top + height - r, r / 2f, r / 2f, 90f, -180f);
				graphicsPath.StartFigure();
				graphicsPath.AddArc(left, top + height - r, r, r, -90f, -270f);
				graphicsPath.AddLine(left + r, top + height - r / 2f, left + r / 2f, top + height - r / 2f);
			}
			break;
		}
		case 2:
		{
			if (part == 0)
			{
				graphicsPath.AddArc(left + r, top + height - r, r, r, 0f, 180f);
				graphicsPath.AddLine(left + r, top + height - r / 2f, left + r, top + r / 2f);
				graphicsPath.AddArc(left, top, r, r, 0f, -90f);
				graphicsPath.StartFigure();
				graphicsPath.AddLine(left + r / 2f, top, left + width - r * 1.5f, top);
				graphicsPath.AddArc(left + width - 2f * r, top, r, r, 270f, 90f);
				graphicsPath.AddLine(left + width - r, top + r / 2f, left + width - r, top + height - r);
				graphicsPath.AddArc(left + r * 1.25f, top + height - r, r / 2f, r / 2f, 270f, -180f);
				graphicsPath.AddLine(left + r * 1.5f, top + height - r / 2f, left + 2f * r, top + height - r / 2f);
			}
			else if (part == 1)
			{
				graphicsPath.AddArc(left + r, top + height - r, r, r, 270f, 180f);
				graphicsPath.StartFigure();
				graphicsPath.AddLine(left + r * 1.5f, top + height, left + width - r / 2f, top + height);
				graphicsPath.AddArc(left + width - r, top + height - r, r, r, 90f, -180f);
				graphicsPath.AddLine(left + width - r / 2f, top + height - r, left + r * 1.5f, top + height - r);
			}
			else if (part == 2)
			{
				graphicsPath.AddArc(left + r, top + height - r, r, r, 0f, -90f);
				graphicsPath.AddArc(left + r * 1.25f, top + height - r, r / 2f, r / 2f, 270f, -180f);
				graphicsPath.CloseFigure();
			}
			else if (part == 3)
			{
				graphicsPath.AddArc(left + 0.25f * r, top + r / 2f, r / 2f, r / 2f, 270f, 180f);
				graphicsPath.StartFigure();
				graphicsPath.AddLine(left + r / 2f, top + r, left + r, top + r);
				graphicsPath.AddLine(left + r, top + r, left + r, top + r / 2f);
				graphicsPath.AddLine(left + r, top + r / 2f, left + r / 2f, top + r / 2f);
			}
			else
			{
				graphicsPath.AddArc(left + 0.25f * r, top + r / 2f, r / 2f, r / 2f, 270f, 180f);
				graphicsPath.StartFigure();
				graphicsPath.AddArc(left, top, r, r, 90f, 270f);
				graphicsPath.AddLine(left + r, top + r / 2f, left + r / 2f, top + r / 2f);
			}
			break;
		}
		case 4:
		{
			if (part == 0)
			{
				graphicsPath.AddArc(left + width - 2f * r, top, r, r, 180f, 180f);
				graphicsPath.AddLine(left + width - r, top + r / 2f, left + width - r, top + height - r / 2f);
				graphicsPath.AddArc(left + width - r, top + height - r, r, r, 180f, -90f);
				graphicsPath.StartFigure();
				graphicsPath.AddLine(left + width - r / 2f, top + height, left + r * 1.5f, top + height);
				graphicsPath.AddArc(left + r, top + height - r, r, r, 90f, 90f);
				graphicsPath.AddLine(left + r, top + height - r / 2f, left + r, top + r);
				graphicsPath.AddArc(left + width - r * 1.75f, top + r / 2f, r / 2f, r / 2f, 90f, -180f);
				graphicsPath.AddLine(left + width - r * 1.5f, top + r / 2f, left + width - 2f * r, top + r / 2f);
			}
			else if (part == 1)
			{
				graphicsPath.AddLine(left + width - r * 1.5f, top, left + r / 2f, top);
				graphicsPath.AddArc(left, top, r, r, 270f, -180f);
				graphicsPath.AddLine(left + r / 2f, top + r, left + width - r * 1.5f, top + r);
				graphicsPath.StartFigure();
				graphicsPath.AddArc(left + width - 2f * r, top, r, r, 90f, 180f);
			}
			else if (part == 2)
			{
				graphicsPath.AddArc(left + width - 2f * r, top, r, r, 180f, -90f);
				graphicsPath.AddArc(left + width - r * 1.75f, top + r / 2f, r / 2f, r / 2f, 90f, -180f);
				graphicsPath.CloseFigure();
			}
			else if (part == 3)
			{
				graphicsPath.AddArc(left + width - 0.75f * r, top + height - r, r / 2f, r / 2f, 90f, 180f);
				graphicsPath.StartFigure();
				graphicsPath.AddLine(left + width - r / 2f, top + height - r, left + width - r, top + height - r);
				graphicsPath.AddLine(left + width - r, top + height - r / 2f, left + width - r / 2f, top + height - r / 2f);
			}
			else
			{
				graphicsPath.AddArc(left + width - 0.75f * r, top + height - r, r / 2f, r / 2f, 90f, 180f);
				graphicsPath.AddArc(left + width - r, top + height - r, r, r, 270f, 270f);
				graphicsPath.StartFigure();
				graphicsPath.AddLine(left + width - r, top + height - r / 2f, left + width - r / 2f, top + height - r / 2f);
			}
			break;
		}
		case 3:
		{
			if (part == 0)
			{
				graphicsPath.AddArc(left + width - 2f * r, top + height - r, r, r, 180f, -180f);
				graphicsPath.AddLine(left + width - r, top + height - r / 2f, left + width - r, top + r / 2f);
				graphicsPath.AddArc(left + width - r, top, r, r, 180f, 90f);
				graphicsPath.StartFigure();
				graphicsPath.AddLine(left + width - r / 2f, top, left + r * 1.5f, top);
				graphicsPath.AddArc(left + r, top, r, r, 270f, -90f);
				graphicsPath.AddLine(left + r, top + r / 2f, left + r, top + height - r);
				graphicsPath.AddLine(left + r, top + height - r, left + width - r * 1.5f, top + height - r);
				graphicsPath.AddArc(left + width - r * 1.75f, top + height - r, r / 2f, r / 2f, 270f, 180f);
				graphicsPath.AddLine(left + width - r * 1.5f, top + height - r / 2f, left + width - 2f * r, top + height - r / 2f);
			}
			else if (part == 1)
			{
				graphicsPath.AddLine(left + width - r * 1.5f, top + height - r, left + r / 2f, top + height - r);
				graphicsPath.AddArc(left, top + height - r, r, r, 270f, -180f);
				graphicsPath.AddLine(left + r / 2f, top + height, left + width - r * 1.5f, top + height);
				graphicsPath.StartFigure();
				graphicsPath.AddArc(left + width - 2f * r, top + height - r, r, r, 90f, 180f);
			}
			else if (part == 2)
			{
				graphicsPath.AddArc(left + width - 2f * r, top + height - r, r, r, 270f, -90f);
				graphicsPath.AddArc(left + width - r * 1.75f, top + height - r, r / 2f, r / 2f, 90f, -180f);
				graphicsPath.CloseFigure();
			}
			else if (part == 3)
			{
				graphicsPath.AddArc(left + width - 0.75f * r, top + r / 2f, r / 2f, r / 2f, 270f, -180f);
				graphicsPath.StartFigure();
				graphicsPath.AddLine(left + width - r / 2f, top + r, left + width - r, top + r);
				graphicsPath.AddLine(left + width - r, top + r, left + width - r, top + r / 2f);
				graphicsPath.AddLine(left + width - r, top + r / 2f, left + width - r / 2f, top + r / 2f);
			}
			else
			{
				graphicsPath.AddArc(left + width - 0.75f * r, top + r / 2f, r / 2f, r / 2f, 270f, -180f);
				graphicsPath.AddArc(left + width - r, top, r, r, 90f, -270f);
				graphicsPath.AddLine(left + width - r, top + r / 2f, left + width - r / 2f, top + r / 2f);
				graphicsPath.StartFigure();
			}
			break;
		}
		}
		return graphicsPath;
	}

	/// <summary>
	/// Returns four points in order: top centre, left inset at mid-height, bottom centre, right
	/// inset at mid-height. For a 200×100 rectangle at the origin with no adjust values, the inset
	/// is 100 × 0.1363 = 13.63, giving (100,0), (13.63,50), (100,100), (186.37,50).
	/// </summary>
	internal static System.Drawing.PointF[] CalculatePolygon(RectangleF rect, Aspose.Cells.Drawing.Geometry geometry)
	{
		float width = rect.Width;
		float height = rect.Height;
		float x = rect.X;
		float y = rect.Y;
		float x2 = rect.X + width;
		float y2 = rect.Y + height;
		float centerX = x + width / 2f;
		float centerY = y + height / 2f;
		float minSide = Math.Min(width, height);
		float inset = minSide * 0.1363f;
		if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
		{
			// The adjust value is used directly as a fraction of the shorter side.
			inset = minSide * (float)geometry.ShapeAdjustValues[0].Value;
		}
		return new System.Drawing.PointF[4]
		{
			new System.Drawing.PointF(centerX, y),
			new System.Drawing.PointF(x + inset, centerY),
			new System.Drawing.PointF(centerX, y2),
			new System.Drawing.PointF(x2 - inset, centerY)
		};
	}
}
internal sealed partial class DomainParameters6 : WritableContent
{
	private readonly AlgorithmIdentifier algorithm;

	private readonly ChunkedContentSource source;

	private readonly KeyContainer keyContainer;

	private readonly BigInteger prime;

	private readonly BigInteger subgroup;

	public DomainParameters6(Curve curve, KeyContainer container, BigInteger primeValue)
		: this(curve, container, primeValue, null, (ByteBuffer4)null)
	{
	}

	public DomainParameters6(Curve curve, KeyContainer container, BigInteger primeValue, BigInteger subgroupValue)
		: this(curve, container, primeValue, subgroupValue, (ByteBuffer4)null)
	{
	}

	public DomainParameters6(Curve curve, KeyContainer container, BigInteger primeValue, BigInteger subgroupValue, byte[] seed)
		: this(curve, container, primeValue, subgroupValue, ByteBuffer4.Create(seed))
	{
	}

	/// <summary>
	/// All other constructors lead here, with a null seed when none is given. The field identifier
	/// is chosen from the curve's field, and a field that is neither prime nor extension throws.
	/// </summary>
	public DomainParameters6(Curve curve, KeyContainer container, BigInteger primeValue, BigInteger subgroupValue, ByteBuffer4 seed)
	{
		source = new ChunkedContentSource(curve, seed);
		keyContainer = container;
		prime = primeValue;
		subgroup = subgroupValue;
		IFieldElement field = curve.GetField();
		if (PointMath.IsPrimeField(field))
		{
			algorithm = new AlgorithmIdentifier(field.Value());
			return;
		}
		if (PointMath.IsExtensionField(field))
		{
			// The extension-field exponents are handled in two cases: three exponents give a
			// two-argument identifier and five give a four-argument one. Any other count throws.
			int[] exponents = ((ElementBase)field).Exponent().GetExponents();
			if (exponents.Length == 3)
			{
				algorithm = new AlgorithmIdentifier(exponents[2], exponents[1]);
				return;
			}
			if (exponents.Length == 5)
			{
				algorithm = new AlgorithmIdentifier(exponents[4], exponents[1], exponents[2], exponents[3]);
				return;
			}
			throw new ArgumentException(StringTable.Get(-301778197));
		}
		throw new ArgumentException(StringTable.Get(-301778381));
	}

	/// <summary>
	/// Returns null for null input and passes existing instances through unchanged. Anything else
	/// is wrapped through Asn1Collection.FromObject.
	/// </summary>
	public static DomainParameters6 FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is DomainParameters6 result)
		{
			return result;
		}
		return new DomainParameters6(Asn1Collection.FromObject(value));
	}

	public static DomainParameters6 FromTagged(CellRangeExpression tagged, bool explicitly)
	{
		return new DomainParameters6(Asn1Collection.FromStream(tagged, explicitly));
	}

	/// <summary>
	/// Unlike FromObject, null input throws here. A collection conversion that yields null returns
	/// null instead of an instance.
	/// </summary>
	public static DomainParameters6 FromAsn1(WritableContent content)
	{
		if (content == null)
		{
			throw new ArgumentNullException(StringTable.Get(-301778421));
		}
		if (content is DomainParameters6 result)
		{
			return result;
		}
		Asn1Collection collection = Asn1Collection.FromItem(content);
		if (collection == null)
		{
			return null;
		}
		return new DomainParameters6(collection);
	}

	public static DomainParameters6 FromTaggedExplicit(CellRangeExpression tagged, bool explicitly)
	{
		return new DomainParameters6(Asn1Collection.FromStreamOptional(tagged, explicitly));
	}

	public Curve GetAlgorithm()
	{
		return source.GetSource();
	}

	public IPoint GetValidation()
	{
		return keyContainer.GetPoint();
	}

	public BigInteger GetPrime()
	{
		return prime;
	}

	public BigInteger GetSubgroup()
	{
		return subgroup;
	}

	public byte[] GetSeed()
	{
		return source.GetKeyBytes();
	}

	public ByteBuffer4 GetSeedParameters()
	{
		return source.GetKey();
	}

	public ChunkedContentSource GetKeyInfo()
	{
		return source;
	}

	public AlgorithmIdentifier GetDerParameters()
	{
		return algorithm;
	}

	public KeyContainer GetAlgorithmId()
	{
		return keyContainer;
	}

	public override BinaryObject Open()
	{
		// Encodes the integer 1, the field identifier, the curve source, the key container and the
		// prime value in that fixed order. The subgroup value is added only when it is not null.
		Asn1Vector vector = new Asn1Vector(6);
		vector.Add(Asn1Integer.One);
		vector.Add(algorithm);
		vector.Add(source);
		vector.Add(keyContainer);
		vector.Add(new Asn1Integer(prime));
		if (subgroup != null)
		{
			vector.Add(new Asn1Integer(subgroup));
		}
		return new DerSequence(vector);
	}
}
/// <summary>
/// Folds evaluated formula arguments into a boolean result through SetResult, filtered by
/// comparisonOp, which defaults to Text. This class never sets isPresent or isError itself; derived
/// types do that.
/// </summary>
internal abstract class ConditionEvaluator : IContentMutator
{
	protected bool isPresent;

	protected bool isError;

	protected abstract void SetResult(bool value);

	public abstract void Resize(int rows, int columns);

	protected ValueKind6 comparisonOp = ValueKind6.Text;

	protected ConditionEvaluator()
	{
	}

	/// <summary>
	/// Both overloads only record the comparison mode; the cursor form copies it from the cursor's
	/// mode.
	/// </summary>
	public void Apply(Cursor2 cursor, EvalContext3 context)
	{
		comparisonOp = cursor.GetMode();
	}

	public void Apply(ValueKind6 kind, EvalContext3 context)
	{
		comparisonOp = kind;
	}

	/// <summary>
	/// Returns #VALUE! when nothing was recorded; otherwise returns True when isError is set and
	/// False when it is not.
	/// </summary>
	public FormulaValue2 Take()
	{
		if (!isPresent)
		{
			return ErrorValue.ValueError;
		}
		if (!isError)
		{
			return BoolValue.FalseInstance;
		}
		return BoolValue.TrueInstance;
	}

	/// <summary>
	/// Insert and Remove accept only null values, and only in Blank mode; every other value is
	/// rejected.
	/// </summary>
	public bool Insert(FormulaValue2 value)
	{
		if (value.IsNull())
		{
			return comparisonOp == ValueKind6.Blank;
		}
		return false;
	}

	public bool Remove(FormulaValue2 value)
	{
		if (value.IsNull())
		{
			return comparisonOp == ValueKind6.Blank;
		}
		return false;
	}

	/// <summary>
	/// Recording branches return False after calling SetResult, while error values are returned
	/// unchanged. Numbers count as true when nonzero, so 0.0 gives false and -2.5 gives true.
	/// </summary>
	public FormulaValue2 Replace(FormulaValue2 value, EvalContext3 context)
	{
		value = value.Evaluate(context);
		switch (value.GetValueKind())
		{
		case ValueKind4.Boolean:
		{
			bool flag = ((BoolValue)value).IsTrue();
			SetResult(flag);
			return BoolValue.FalseInstance;
		}
		case ValueKind4.Error:
			return value;
		case ValueKind4.Double:
		{
			bool nonZero = !(((NumberValue)value).GetValue() == 0.0);
			SetResult(nonZero);
			return BoolValue.FalseInstance;
		}
		case ValueKind4.Null:
			// In Blank mode a null records nothing; in other modes it records false.
			if (comparisonOp == ValueKind6.Blank)
			{
				return BoolValue.FalseInstance;
			}
			SetResult(false);
			return BoolValue.FalseInstance;
		default:
		{
			// Other value kinds, such as text, are used only in Text mode. Even then they are
			// ignored when the IgnoreText setting is on, except for the NullTagged marker. A value
			// that cannot be cast to a boolean yields #VALUE! without recording anything.
			if (comparisonOp != ValueKind6.Text || (context.Settings.IgnoreText && value != NullTypeMarker.NullTagged))
			{
				return BoolValue.FalseInstance;
			}
			BoolValue converted = value.CastTo(context);
			if (converted == null)
			{
				return ErrorValue.ValueError;
			}
			bool result = converted.IsTrue();
			SetResult(result);
			return BoolValue.FalseInstance;
		}
		}
	}

	/// <summary>
	/// The index is ignored; every position is handled the same way by Replace.
	/// </summary>
	public FormulaValue2 ReplaceAt(FormulaValue2 value, EvalContext3 context, int index)
	{
		return Replace(value, context);
	}
}
/// <summary>
/// Builds a record with tag 6 made of a 20-byte fixed header followed by the formula bytes.
/// </summary>
internal sealed class FormulaCellRecord : TaggedBlock
{
	internal FormulaCellRecord(byte[] formula)
	{
		SetTag(6);
		// For example, a 12-byte formula gives size 32, with the formula copied to bytes 20–31.
		// The short cast limits formulas to 32747 bytes.
		SetSize((short)(20 + formula.Length));
		Data = new byte[GetSize()];
		// Byte 19 is set to 0xFF at construction; WriteCellValue never changes it.
		Data[19] = byte.MaxValue;
		Array.Copy(formula, 0, Data, 20, formula.Length);
	}

	/// <summary>
	/// Writes the row to bytes 0–1, the column to byte 2 and the style index to bytes 4–5, all in
	/// machine byte order from BitConverter. It ORs the flags into byte 14 and writes the cached
	/// result to bytes 6–13.
	/// </summary>
	internal void WriteCellValue(ushort row, byte column, ushort styleIndex, ValueKind5 kind, object value, byte flags)
	{
		Array.Copy(BitConverter.GetBytes(row), Data, 2);
		Data[2] = column;
		Array.Copy(BitConverter.GetBytes(styleIndex), 0, Data, 4, 2);
		// The OR adds bits without clearing earlier ones, so repeated calls accumulate flags.
		Data[14] |= flags;
		switch (kind)
		{
		// Numeric results fill bytes 6–13 with the double. Integers are first converted through
		// NumberCodec2.DecodeDouble.
		case ValueKind5.Number:
			Array.Copy(BitConverter.GetBytes((double)value), 0, Data, 6, 8);
			break;
		case ValueKind5.Integer:
			Array.Copy(BitConverter.GetBytes(NumberCodec2.DecodeDouble((int)value)), 0, Data, 6, 8);
			break;
		// Non-numeric results set bytes 12 and 13 to 0xFF and put a type code in byte 6: 0 text, 1
		// boolean, 2 error, 3 for error code 254 and for any other kind.
		case ValueKind5.Text:
			Data[6] = 0;
			Data[12] = byte.MaxValue;
			Data[13] = byte.MaxValue;
			break;
		case ValueKind5.Error:
		{
			Data[12] = byte.MaxValue;
			Data[13] = byte.MaxValue;
			byte code = (byte)value;
			if (code == 254)
			{
				Data[6] = 3;
			}
			else
			{
				Data[6] = 2;
				// Error and boolean payloads go in byte 8. For example, an error code of 7 stores
				// 2 in byte 6 and 7 in byte 8.
				Data[8] = code;
			}
			break;
		}
		case ValueKind5.Bool:
			Data[6] = 1;
			Data[8] = (byte)((bool)value ? 1 : 0);
			Data[12] = byte.MaxValue;
			Data[13] = byte.MaxValue;
			break;
		default:
			Data[6] = 3;
			Data[12] = byte.MaxValue;
			Data[13] = byte.MaxValue;
			break;
		}
	}
}

/*
 * Replays page drawing data through a graphics renderer while tracking a drawing state, saved
 * states, page bounds and a table of drawing objects. A factory picks the concrete subclass from
 * the box kind. Initialize then fills the object table according to that kind, creates fresh state
 * and stacks, and starts a page when needed. Next it runs the subclass's RenderContent and copies
 * the Ready flag into the caller's FlagHolder. The protected helpers let subclasses change the
 * state's transform, colors and path, or pass transformed rectangles to the renderer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal abstract class ContentRenderer2
{
	private PageBoxReader reader;

	protected GraphicsRendererBase renderer;

	private ShapeContext state;

	/// <summary>
	/// Holds states saved by SaveState; kept in step with boundsStack so each RestoreState gets
	/// back a matching pair.
	/// </summary>
	private Stack<ShapeContext> stateStack;

	private Stack<RectangleF> boundsStack;

	private HandleTable handles;

	private RectangleF bounds = RectangleF.Empty;

	private PointF currentLocation = PointF.Empty;

	protected bool Ready;

	/// <summary>
	/// Memory-stream kinds and the no-draw kind get a BoundsVisitor, and the three GDI kinds get a
	/// MetafilePlayer. Any other kind throws.
	/// </summary>
	internal static ContentRenderer2 CreateForMode(BoxKind mode)
	{
		switch (mode)
		{
		case BoxKind.GdiDontDrawInStream:
		case BoxKind.MemoryStream:
			return new BoundsVisitor();
		case BoxKind.GdiIfDotNetcore:
		case BoxKind.GdiIfDotNetframework:
		case BoxKind.Gdi:
			return new MetafilePlayer();
		default:
			throw new InvalidOperationException(StringDecoder2.GetString(1580866361));
		}
	}

	internal void Initialize(PageBoxReader drawingData, GraphicsRendererBase con)
	{
		Initialize(drawingData, con, new FlagHolder());
	}

	/// <summary>
	/// Order matters: the handle table, state and stacks must exist before RenderContent runs. The
	/// flag is read only after rendering has had a chance to set Ready.
	/// </summary>
	internal void Initialize(PageBoxReader drawingData, GraphicsRendererBase con, FlagHolder resources)
	{
		reader = drawingData;
		renderer = con;
		switch (reader.GetKind())
		{
		default:
			throw new InvalidOperationException(StringDecoder2.GetString(1580866361));
		// These kinds start with one null slot per object reported by the reader, so later entries
		// can be placed by position.
		case BoxKind.GdiDontDrawInStream:
		case BoxKind.MemoryStream:
			handles = new HandleTable(false);
			AddEmptyHandles();
			break;
		case BoxKind.GdiIfDotNetcore:
		case BoxKind.GdiIfDotNetframework:
		// GDI kinds are seeded with the stock object set instead of empty slots.
		case BoxKind.Gdi:
			handles = new HandleTable(true);
			AddStockObjects();
			break;
		}
		state = new ShapeContext(this);
		stateStack = new Stack<ShapeContext>();
		boundsStack = new Stack<RectangleF>();
		// Bounds start at the origin with the page size from PageBoxReader.
		bounds = new RectangleF(PointF.Empty, PageBoxReader.PageSize);
		// The no-draw kind, or a missing renderer, skips starting a page.
		if (reader.GetKind() != BoxKind.GdiDontDrawInStream && renderer != null)
		{
			renderer.BeginPage();
		}
		RenderContent();
		resources.SetFlag(IsReady());
	}

	private void AddEmptyHandles()
	{
		for (uint i = 0u; (long)i < reader.GetObjectCount(); i++)
		{
			handles.Add(null);
		}
	}

	/// <summary>
	/// Pushes the bounds and state, then works on a clone so later changes leave the saved copy
	/// untouched. Calls must pair with RestoreState, because popping an empty Stack throws
	/// InvalidOperationException.
	/// </summary>
	internal void SaveState()
	{
		boundsStack.Push(bounds);
		stateStack.Push(state);
		state = state.Clone();
		renderer.EndPage();
	}

	/// <summary>
	/// Pops state and bounds together, reversing SaveState's pushes.
	/// </summary>
	internal void RestoreState()
	{
		renderer.BeginBatch();
		state = stateStack.Pop();
		bounds = boundsStack.Pop();
	}

	internal void SetOrigin(PointF location)
	{
		bounds = new RectangleF(location.X, location.Y, bounds.Width, bounds.Height);
	}

	internal void SetSize(SizeF size)
	{
		bounds = new RectangleF(bounds.X, bounds.Y, size.Width, size.Height);
	}

	/// <summary>
	/// A transparent color becomes a hollow fill rather than a colored one.
	/// </summary>
	private void AddFillRecord(ColorValue9 color)
	{
		ShapeFillRecord record = new ShapeFillRecord();
		if (color == ColorValue9.Transparent)
		{
			record.Kind(FillKind3.Hollow);
		}
		else
		{
			record.PrimaryColor(color);
		}
		handles.Add(record);
	}

	/// <summary>
	/// A transparent color becomes a null pen rather than a colored one.
	/// </summary>
	private void AddPen(ColorValue9 color)
	{
		PenDefinition pen = new PenDefinition();
		if (color == ColorValue9.Transparent)
		{
			pen.SetPenFlags(PenFlags.Null);
		}
		else
		{
			pen.SetPenColor(color);
		}
		handles.Add(pen);
	}

	private void AddFontRecord(string stream)
	{
		FontRecord2 font = new FontRecord2();
		font.SetFaceName(stream);
		handles.Add(font);
	}

	private void AddDefaultRecord()
	{
		DefaultRecord record = new DefaultRecord();
		handles.Add(record);
	}

	/// <summary>
	/// Adds twenty entries in a fixed order: six fills from white to transparent, four pens, five
	/// fonts, a ValueRecordTable, two more fonts and two default records.
	/// </summary>
	private void AddStockObjects()
	{
		AddFillRecord(ColorValue9.White);
		AddFillRecord(new ColorValue9(192, 192, 192));
		AddFillRecord(ColorValue9.Gray);
		AddFillRecord(new ColorValue9(64, 64, 64));
		AddFillRecord(ColorValue9.Black);
		AddFillRecord(ColorValue9.Transparent);
		AddPen(ColorValue9.White);
		AddPen(ColorValue9.Black);
		AddPen(ColorValue9.Transparent);
		AddPen(ColorValue9.Transparent);
		AddFontRecord(StringDecoder2.GetString(1580728229));
		AddFontRecord(StringDecoder2.GetString(1580727886));
		AddFontRecord(StringDecoder2.GetString(1580728229));
		AddFontRecord(StringDecoder2.GetString(1580252478));
		AddFontRecord(StringDecoder2.GetString(1580728229));
		handles.Add(new ValueRecordTable());
		AddFontRecord(StringDecoder2.GetString(1580728229));
		AddFontRecord(StringDecoder2.GetString(1580728229));
		AddDefaultRecord();
		AddDefaultRecord();
	}

	internal PageBoxReader GetSurface()
	{
		return reader;
	}

	internal ShapeContext GetState()
	{
		return state;
	}

	internal RectangleF GetBounds()
	{
		return bounds;
	}

	protected void StrokeRectangle(RectangleF rectangle)
	{
		renderer.SetViewport(TransformRectangle(rectangle));
	}

	protected void FillRectangle(RectangleF rectangle)
	{
		renderer.SetBounds(TransformRectangle(rectangle));
	}

	/// <summary>
	/// Scales the offset by the transform's X and Y scale before moving the clip region, e.g. size
	/// (5,3) with scales (2,2) moves it by (10,6).
	/// </summary>
	protected void TranslateRegion(SizeF size)
	{
		Region region = GetState().GetClipRegion();
		float x = size.Width;
		float num = x * GetState().GetTransform().GetScaleX();
		float y = size.Height;
		region.Translate(num, y * GetState().GetTransform().GetScaleY());
	}

	protected void SetStrokeColor(ColorValue9 color)
	{
		GetState().SetFillColor(color);
	}

	protected void SetFont(MapMode width)
	{
		GetState().SetScaleMode(width);
		GetState().UpdateInverseTransform();
	}

	/// <summary>
	/// Each transform-changing helper here refreshes the inverse transform right after the change
	/// so the two stay consistent.
	/// </summary>
	protected void MoveTo(PointF size)
	{
		GetState().SetLocation(size);
		GetState().UpdateInverseTransform();
	}

	protected void ScaleBy(SizeF size)
	{
		GetState().SetBoundsSize(size);
		GetState().UpdateInverseTransform();
	}

	protected void Offset(PointF location)
	{
		SetOrigin(location);
		GetState().UpdateInverseTransform();
	}

	protected void Resize(SizeF size)
	{
		SetSize(size);
		GetState().UpdateInverseTransform();
	}

	protected void AddOperation(IPageIndex graphicsPath)
	{
		GetOperations().Add(graphicsPath);
	}

	protected void SetLineWidth(int smoothingMode)
	{
		GetState().ApplyItem(smoothingMode);
	}

	protected void AddIntegerOperation(int state)
	{
		GetOperations().Remove(state);
	}

	protected void SetMatrix(DrawMode transform)
	{
		GetState().SetMode(transform);
	}

	protected void SetFillColor(ColorValue9 color)
	{
		GetState().SetLineColor(color);
	}

	protected void SetRenderMode(FontWeight brush)
	{
		GetState().SetAlignment(brush);
	}

	protected void MoveToPoint(PointF location)
	{
		SetLocation(location);
		renderer.SetVisible(false);
	}

	/// <summary>
	/// The line is drawn first, while the current location is still the start point, and only then
	/// is the location advanced.
	/// </summary>
	protected void LineToPoint(PointF location)
	{
		renderer.DrawPoint(location);
		SetLocation(location);
	}

	protected void AppendRectangle(RectangleF rectangle)
	{
		renderer.FillEllipse(rectangle);
	}

	internal PointF GetLocation()
	{
		return currentLocation;
	}

	internal void SetLocation(PointF location)
	{
		currentLocation = location;
	}

	internal HandleTable GetOperations()
	{
		return handles;
	}

	/// <summary>
	/// Only the two known fill rules map to GDI+ FillMode, and any other value throws.
	/// </summary>
	internal static FillMode ToFillMode(FillRule2 fillMode)
	{
		if (fillMode == FillRule2.Alternate)
		{
			return FillMode.Alternate;
		}
		if (fillMode == FillRule2.Winding)
		{
			return FillMode.Winding;
		}
		throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580866524), fillMode));
	}

	/// <summary>
	/// Transforms only the two opposite corners and rebuilds the rectangle from them. For example,
	/// with scale 2 the rectangle (1,1,3,4) has corners (2,2) and (8,10), giving a 6 by 8 result.
	/// </summary>
	private RectangleF TransformRectangle(RectangleF rectangle)
	{
		PointF[] array = new PointF[2]
		{
			new PointF(rectangle.X, rectangle.Y),
			new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height)
		};
		GetState().GetTransform().TransformPoints(array);
		return RectangleF.FromLTRB(array[0].X, array[0].Y, array[1].X, array[1].Y);
	}

	/// <summary>
	/// Sets both the bounds size and the state's natural size to the same value, then refreshes the
	/// inverse transform.
	/// </summary>
	protected void ApplySize(SizeF size)
	{
		SizeF sizeF = size;
		SetSize(sizeF);
		GetState().SetNaturalSize(sizeF);
		GetState().UpdateInverseTransform();
	}

	internal bool IsReady()
	{
		return Ready;
	}

	protected ContentRenderer2()
	{
	}

	[SkipPort(true)]
	protected abstract void RenderContent();
}

/*
 * Emits PDF content-stream operators to a Canvas2 while mirroring the graphics state in a
 * ShapeStyle, so most setters compare against that state and write nothing when the value is
 * unchanged. SaveState and RestoreState keep a stack of states that must stay in step with the
 * operators written to the canvas. Transparency is expressed through ExtGState resources created
 * from the BlockStore and registered with the ResourceRegistry. ApplyMatrix updates both the
 * output and the tracked transform that TransformPoint and TransformRectangle use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using drawing = System.Drawing;

namespace Aspose.Cells;

internal sealed class PdfGraphicsWriter
{
	[FieldFlag]
	private BlockStore store;

	/// <summary>
	/// Tracked graphics state; the writers below note which ShapeStyle accessor caches each value.
	/// </summary>
	private ShapeStyle state;

	[FieldFlag]
	private ResourceRegistry resources;

	/// <summary>
	/// Holds the ShapeStyle clones pushed by SaveState; ResetState does not clear it.
	/// </summary>
	private Stack stateStack = new Stack();

	private PdfGraphicsWriter()
	{
	}

	internal PdfGraphicsWriter(BlockStore blockStore, ResourceRegistry registry)
	{
		store = blockStore;
		resources = registry;
		state = new ShapeStyle();
	}

	internal void ResetState()
	{
		// Forgets every cached value, so the next setter calls write their operators again; the
		// saved stack is left as it is.
		state = new ShapeStyle();
	}

	/// <summary>
	/// Saves the current state of the graphics context. This state can be restored later using the Restore method.
	/// </summary>
	internal void SaveState(Canvas2 canvas)
	{
		canvas.almi(StringTable.xjd(-301290584));
		stateStack.Push(state.Clone());
	}

	/// <summary>
	/// Restores the graphics context to the state it was in when Save was last called.
	/// </summary>
	internal void RestoreState(Canvas2 canvas)
	{
		canvas.almi(StringTable.xjd(-301290592));
		// Calls must balance SaveState, because Stack.Pop on an empty stack throws
		// InvalidOperationException.
		state = stateStack.Pop() as ShapeStyle;
	}

	internal void ApplyMatrix(Matrix matrix, Canvas2 canvas)
	{
		ApplyMatrix(matrix, canvas, 6);
	}

	internal void ApplyMatrix(Matrix matrix, Canvas2 canvas, int precision)
	{
		canvas.almg(matrix, StringTable.xjd(-301265325), precision);
		// Keeps the tracked transform in step with the matrix just written, which TransformPoint
		// and TransformRectangle rely on.
		state.GetTransform().Multiply(matrix);
	}

	internal void WritePath(FilledShape shape, Canvas2 canvas)
	{
		// A shape with no subpaths writes nothing.
		if (shape.ahql().Count > 0)
		{
			// Under MinimumSize, one subpath holding one BoundsGeometry that forms an axis-aligned
			// rectangle is written as a corner-and-size form plus its own paint operator, instead
			// of as path segments.
			if (store.avod().asew() == Rendering.PdfOptimizationType.MinimumSize && shape.ahql().Count == 1)
			{
				ShapePath2 path = (ShapePath2)shape.ahql()[0];
				if (path.ahql().Count == 1 && path.ahql()[0] is BoundsGeometry)
				{
					List<drawing.PointF> list = ((BoundsGeometry)path.ahql()[0]).abep();
					float width = 0f;
					float height = 0f;
					if (TryGetRectangleSize(list, out width, out height))
					{
						StringBuilder stringBuilder = new StringBuilder(64);
						IHeaderWriter.tgi(list[0], stringBuilder);
						stringBuilder.Append(' ');
						IHeaderWriter.tgi(new drawing.PointF(width, height), stringBuilder);
						stringBuilder.Append(StringTable.xjd(-301290600));
						canvas.almg(stringBuilder.ToString());
						canvas.almi(StringTable.xjd(-301290603));
						return;
					}
				}
			}
			PathWriter pathWriter = new PathWriter((AbstractTextRenderer)null, canvas, true);
			shape.Accept(pathWriter);
			// Which closing operator is written depends on whether shape.qkq() is zero.
			canvas.almi((shape.qkq() == 0) ? StringTable.xjd(-301290497) : StringTable.xjd(-301290623));
		}
	}

	private bool TryGetRectangleSize(List<drawing.PointF> points, out float width, out float height)
	{
		width = (height = 0f);
		// Anything but exactly four points is rejected. A rectangle listed vertically first, such
		// as (0,0),(0,5),(10,5),(10,0), also fails, because point 4 is not below point 1.
		if (points.Count != 4)
		{
			return false;
		}
		drawing.PointF first = points[0];
		drawing.PointF second = points[1];
		drawing.PointF third = points[2];
		drawing.PointF fourth = points[3];
		// Point 2 must be level with point 1 and point 4 vertically aligned with it; the sizes are
		// signed and measured from point 1. For example, (0,0),(10,0),(10,5),(0,5) gives a width of
		// 10 and a height of 5.
		if (Math.Abs(first.X - fourth.X) < 0.01 && Math.Abs(first.Y - second.Y) < 0.01)
		{
			width = second.X - first.X;
			// Opposite sides must agree within 0.01, which rejects skewed quadrilaterals.
			if (Math.Abs(width - (third.X - fourth.X)) >= 0.01)
			{
				return false;
			}
			height = fourth.Y - first.Y;
			if (Math.Abs(height - (third.Y - second.Y)) >= 0.01)
			{
				return false;
			}
			return true;
		}
		return false;
	}

	internal void WritePattern(guy pattern, bool isFill, Canvas2 canvas)
	{
		// Fill and stroke paints are cached separately, so repeating the current pattern writes
		// nothing.
		if (isFill)
		{
			if (pattern == state.GetFillPaint())
			{
				return;
			}
			state.SetFillPaint(pattern);
		}
		else
		{
			if (pattern == state.GetLinePaint())
			{
				return;
			}
			state.SetLinePaint(pattern);
		}
		StringBuilder stringBuilder = new StringBuilder(32);
		stringBuilder.Append('/');
		stringBuilder.Append(pattern.besv());
		stringBuilder.Append((isFill == true) ? StringTable.xjd(-301290526) : StringTable.xjd(-301290508));
		canvas.almi(stringBuilder.ToString());
	}

	internal void WriteColor(Color color, bool isFill, Canvas2 canvas)
	{
		if (isFill)
		{
			// Only a solid paint (guy.besr()) with the same ARGB value is skipped, so switching
			// back from a pattern always rewrites the color.
			if (state.GetFillPaint() == guy.besr())
			{
				if (color.ToArgb() == state.GetFillColor().ToArgb())
				{
					return;
				}
			}
			state.SetFillPaint(guy.besr());
			state.SetFillColor(color);
		}
		else
		{
			if (state.GetLinePaint() == guy.besr())
			{
				if (color.ToArgb() == state.GetLineColor().ToArgb())
				{
					return;
				}
			}
			state.SetLinePaint(guy.besr());
			state.SetLineColor(color);
		}
		// Partial alpha goes through a new ExtGState. Fill alpha is kept via SetLineWidth and
		// stroke alpha via SetScaleX, and both are written into the resource so the other side's
		// value is preserved. For example, A = 128 gives 128 / 255, about 0.502.
		if (color.A < byte.MaxValue)
		{
			ExtGStateResource extGState = store.avoe().bybo();
			resources.AddExtGState(extGState);
			float alpha = (float)(int)color.A / 255f;
			if (isFill)
			{
				state.SetLineWidth(alpha);
			}
			else
			{
				state.SetScaleX(alpha);
			}
			extGState.arfh(state.GetScaleX());
			extGState.arfg(state.GetLineWidth());
			WriteExtGState(extGState, canvas);
		}
		else if (state.GetLineWidth() < 1f || state.GetScaleX() < 1f)
		{
			ExtGStateResource opaqueExtGState = store.avoe().bybo();
			resources.AddExtGState(opaqueExtGState);
			if (isFill)
			{
				state.SetLineWidth(1f);
			}
			else
			{
				state.SetScaleX(1f);
			}
			opaqueExtGState.arfh(state.GetScaleX());
			opaqueExtGState.arfg(state.GetLineWidth());
			WriteExtGState(opaqueExtGState, canvas);
		}
		StringBuilder stringBuilder = new StringBuilder(64);
		IHeaderWriter.tgi(color, stringBuilder);
		stringBuilder.Append((isFill == true) ? StringTable.xjd(-301290538) : StringTable.xjd(-301290536));
		canvas.almi(stringBuilder.ToString());
	}

	internal void WriteLineWidth(float width, Canvas2 canvas)
	{
		// The last line width is cached through SetMargin.
		if (width != state.GetMargin())
		{
			state.SetMargin(width);
			StringBuilder stringBuilder = new StringBuilder(16);
			IHeaderWriter.tgi(width, stringBuilder);
			stringBuilder.Append(StringTable.xjd(-301290548));
			canvas.almi(stringBuilder.ToString());
		}
	}

	internal void WriteFont(ScaledFontBase font, float size, Canvas2 canvas)
	{
		// The font is compared by reference and the size exactly; the size is cached through
		// SetOffset.
		if (font == state.GetOutline() && size == state.GetOffset())
		{
			return;
		}
		state.SetOutline(font);
		state.SetOffset(size);
		StringBuilder stringBuilder = new StringBuilder(64);
		stringBuilder.Append('/');
		stringBuilder.Append(font.byzy());
		stringBuilder.Append(' ');
		IHeaderWriter.tgi(size, stringBuilder);
		stringBuilder.Append(StringTable.xjd(-301290694));
		canvas.almi(stringBuilder.ToString());
	}

	internal void WriteLineCap(int lineCap, Canvas2 canvas)
	{
		if (lineCap != state.GetLineCap())
		{
			state.SetLineCap(lineCap);
			canvas.almi(NumberFormatter.aped(lineCap) + StringTable.xjd(-301290704));
		}
	}

	internal void WriteMiterLimit(float value, Canvas2 canvas)
	{
		// Unlike most setters here, this writes every time without checking the state.
		StringBuilder stringBuilder = new StringBuilder(16);
		IHeaderWriter.tgi(value, stringBuilder);
		stringBuilder.Append(StringTable.xjd(-301290706));
		canvas.almi(stringBuilder.ToString());
	}

	internal void WriteFlatness(float value, Canvas2 canvas)
	{
		if (value != state.GetOpacity())
		{
			state.SetOpacity(value);
			StringBuilder stringBuilder = new StringBuilder(16);
			IHeaderWriter.tgi(value, stringBuilder);
			stringBuilder.Append(StringTable.xjd(-301290716));
			canvas.almi(stringBuilder.ToString());
		}
	}

	internal void WriteLineJoin(int lineJoin, Canvas2 canvas)
	{
		// Line join is cached through SetPattern, flatness above through SetOpacity, rendering
		// intent below through SetBlend and dash phase through SetMiterLimit.
		if (lineJoin != state.GetPattern())
		{
			state.SetPattern(lineJoin);
			canvas.almi(NumberFormatter.aped(lineJoin) + StringTable.xjd(-301290733));
		}
	}

	internal void WriteRenderingIntent(int intent, Canvas2 canvas)
	{
		if (intent != state.GetBlend())
		{
			state.SetBlend(intent);
			canvas.almi(NumberFormatter.aped(intent) + StringTable.xjd(-301290742));
		}
	}

	internal void WriteDashPhase(float value, Canvas2 canvas)
	{
		if (value != state.GetMiterLimit())
		{
			state.SetMiterLimit(value);
			StringBuilder stringBuilder = new StringBuilder(16);
			IHeaderWriter.tgi(value, stringBuilder);
			stringBuilder.Append(StringTable.xjd(-301290751));
			canvas.almi(stringBuilder.ToString());
		}
	}

	internal void WriteDash(float[] pattern, float phase, Canvas2 canvas)
	{
		// Always written; neither the pattern nor the phase is cached.
		StringBuilder stringBuilder = new StringBuilder(64);
		IHeaderWriter.tgi(pattern, stringBuilder);
		stringBuilder.Append(' ');
		IHeaderWriter.tgi(phase, stringBuilder);
		stringBuilder.Append(StringTable.xjd(-301290632));
		canvas.almi(stringBuilder.ToString());
	}

	private void WriteExtGState(ExtGStateResource extGState, Canvas2 canvas)
	{
		// The last ExtGState is kept via SetShadow, and a reference is written only when
		// extGState.arfg with that previous one returns false.
		if (!extGState.arfg(state.GetShadow()))
		{
			state.SetShadow(extGState);
			canvas.almi(StringTable.xjd(-301357307) + extGState.byzy() + StringTable.xjd(-301290878));
		}
	}

	internal RectangleF TransformRectangle(RectangleF rectangle)
	{
		drawing.PointF[] array = new drawing.PointF[2];
		array[0] = new drawing.PointF(rectangle.Left, rectangle.Top);
		array[1] = new drawing.PointF(rectangle.Right, rectangle.Bottom);
		// Only two opposite corners are transformed, then Min and Abs normalize the result. With a
		// y-flip matrix, (0, 0, 10, 5) maps to corners (0, 0) and (10, -5), giving X 0, Y -5,
		// width 10, height 5.
		state.GetTransform().TransformPoints(array);
		return new RectangleF
		{
			X = Math.Min(array[0].X, array[1].X),
			Y = Math.Min(array[0].Y, array[1].Y),
			Width = Math.Abs(array[0].X - array[1].X),
			Height = Math.Abs(array[0].Y - array[1].Y)
		};
	}

	internal drawing.PointF TransformPoint(drawing.PointF point)
	{
		drawing.PointF[] array = new drawing.PointF[1] { point };
		state.GetTransform().TransformPoints(array);
		return array[0];
	}

	internal ShapeStyle GetCurrentState()
	{
		return state;
	}

	internal bool IsTransformed()
	{
		// True when either alpha stored by WriteColor, in the LineWidth or ScaleX slot, is below
		// 1.
		if (!(state.GetLineWidth() < 1f))
		{
			return state.GetScaleX() < 1f;
		}
		return true;
	}
}

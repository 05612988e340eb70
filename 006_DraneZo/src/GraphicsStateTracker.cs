/*
 * Tracks the graphics state of a content stream being written, and writes an operator line only
 * when a setting differs from the tracked value, so repeated identical settings add nothing to the
 * output. ResetState must run before any other member, because currentState starts out null.
 * PushState and PopState save and restore clones on a stack, in step with the lines they write.
 * ApplyTransform both writes a matrix and prepends it to the state's matrix, which TransformBounds
 * then uses to map rectangles and points. Color alpha sets fill and stroke opacities, which are
 * written through a ScaleEffect obtained from the context's code generator.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class GraphicsStateTracker
{
	/// <summary>
	/// Set once any color with alpha below 255 is applied. It is never cleared here, not even by
	/// ResetState, and HasChanges reports it.
	/// </summary>
	private bool transparencyUsed;

	private readonly GenerationContext context;

	private RenderState4 currentState;

	/// <summary>
	/// Holds clones, so edits made to currentState after PushState do not alter the saved copy.
	/// </summary>
	private readonly Stack<RenderState4> savedStates = new Stack<RenderState4>();

	internal GraphicsStateTracker(GenerationContext context)
	{
		this.context = context;
	}

	internal void ResetState()
	{
		currentState = new RenderState4();
	}

	internal void PushState(EntryWriter writer)
	{
		writer.WriteStringLine(StringDecoder2.DecodeString(1580565555));
		// Saving a clone rather than the live object is what lets PopState bring back the earlier
		// values, including the matrix that ApplyTransform has changed.
		savedStates.Push(currentState.Clone());
	}

	internal void PopState(EntryWriter writer)
	{
		writer.WriteStringLine(StringDecoder2.DecodeString(1580566010));
		// Stack.Pop throws InvalidOperationException when the stack is empty, so every PopState
		// needs an earlier PushState.
		currentState = savedStates.Pop();
	}

	internal void DrawTiledImage(TransformMatrix4 transform, EntryWriter writer)
	{
		// A null transform gives zero steps and falls to the else branch, which passes the null on
		// to ApplyTransform.
		int steps = ((transform != null) ? PdfWriter2.GetScaleFactor(transform.ffta(), transform.fftb()) : 0);
		if (steps > 1)
		{
			TransformMatrix4 step = new TransformMatrix4();
			// If steps is 4 and ffta() is 100, the step gets 25. That step is written and
			// prepended four times, not once.
			step.ffsg(transform.ffta() / steps, transform.fftb() / steps);
			for (int i = 0; i < steps; i++)
			{
				ApplyTransform(step, writer);
			}
			// After the repeated steps, one more matrix is applied, built from ffsw through ffsz
			// with both offsets forced to 0.
			step = new TransformMatrix4(transform.ffsw(), transform.ffsx(), transform.ffsy(), transform.ffsz(), 0f, 0f);
			ApplyTransform(step, writer);
		}
		else
		{
			ApplyTransform(transform, writer);
		}
	}

	private void ApplyTransform(TransformMatrix4 transform, EntryWriter writer)
	{
		writer.WriteTransformed(transform, StringDecoder2.DecodeString(1580723026));
		// Prepend composes the new matrix the same way the written line does, so TransformBounds
		// maps coordinates in step with the stream.
		currentState.GetClipPath().ffsh(transform, MatrixOrder.Prepend);
	}

	internal void SetBrush(EncodingMode mode, bool isFill, EntryWriter writer)
	{
		if (isFill)
		{
			// A paint that equals the tracked one writes nothing. Otherwise the tracked paint is
			// updated before the line is written.
			if (mode == currentState.GetFillPaint())
			{
				return;
			}
			currentState.SetFillPaint(mode);
		}
		else
		{
			if (mode == currentState.GetStrokePaint())
			{
				return;
			}
			currentState.SetStrokePaint(mode);
		}
		// The paint name is written with one of two operator strings, chosen by isFill.
		writer.WriteStringLine(StringDecoder2.DecodeString(1580246516), mode.GetName(), ((!isFill) ? StringDecoder2.DecodeString(1580719262) : StringDecoder2.DecodeString(1580271814)));
	}

	internal void SetColor(ColorValue9 color, bool isFill, EntryWriter writer)
	{
		if (isFill)
		{
			// This is skipped only when both the paint is already Medium and the stored color is
			// equal. A color set after SetBrush changed the paint is written again even if the
			// color is unchanged.
			if (currentState.GetFillPaint() == EncodingMode.GetMedium() && color == currentState.GetFillRule())
			{
				return;
			}
			currentState.SetFillPaint(EncodingMode.GetMedium());
			currentState.SetFillRule(color);
		}
		else
		{
			if (currentState.GetStrokePaint() == EncodingMode.GetMedium() && color == currentState.GetStrokeRule())
			{
				return;
			}
			currentState.SetStrokePaint(EncodingMode.GetMedium());
			currentState.SetStrokeRule(color);
		}
		// An alpha of 128 gives an opacity of 128 / 255 ≈ 0.502 for this side only. The effect
		// then carries both opacities, with fill as X and stroke as Y.
		if (color.GetAlpha() < 255)
		{
			ScaleEffect effect = context.GetCodeGen().fnqf();
			float opacity = (float)color.GetAlpha() / 255f;
			if (isFill)
			{
				currentState.SetFillOpacity(opacity);
			}
			else
			{
				currentState.SetStrokeOpacity(opacity);
			}
			effect.SetScaleY(currentState.GetStrokeOpacity());
			effect.SetScaleX(currentState.GetFillOpacity());
			WriteScaleEffect(effect, writer);
			transparencyUsed = true;
		}
		else if (HasTransparency())
		{
			ScaleEffect effect2 = context.GetCodeGen().fnqf();
			if (isFill)
			{
				currentState.SetFillOpacity(1f);
			}
			else
			{
				currentState.SetStrokeOpacity(1f);
			}
			effect2.SetScaleY(currentState.GetStrokeOpacity());
			effect2.SetScaleX(currentState.GetFillOpacity());
			WriteScaleEffect(effect2, writer);
		}
		writer.WriteStringLine(StringDecoder2.DecodeString(1580704128), PdfWriter2.ColorToString(color), ((!isFill) ? StringDecoder2.DecodeString(1580245650) : StringDecoder2.DecodeString(1580245669)));
	}

	internal void SetLineWidth(float width, EntryWriter writer)
	{
		// This and the following setters compare the new value with the state slot they store
		// into, and write a line only on a change.
		if (width != currentState.GetStrokeWidth())
		{
			currentState.SetStrokeWidth(width);
			writer.WriteStringLine(StringDecoder2.DecodeString(1580248400), PdfWriter2.FloatToString(width));
		}
	}

	internal void SetFont(FontBase2 font, float size, EntryWriter writer)
	{
		// The font and size are kept in the slots read by GetDashPattern and GetDashOffset. A
		// change to either one writes both again.
		if (font != currentState.GetDashPattern() || size != currentState.GetDashOffset())
		{
			currentState.SetDashPattern(font);
			currentState.SetDashOffset(size);
			writer.WriteStringLine(StringDecoder2.DecodeString(1580245692), font.GetName(), PdfWriter2.FloatToString(size));
		}
	}

	internal void SetLineJoin(int value, EntryWriter writer)
	{
		if (value != currentState.GetLineCap())
		{
			currentState.SetLineCap(value);
			writer.WriteStringLine(StringDecoder2.DecodeString(1580248413), ValueConverter5.FormatInteger(value));
		}
	}

	internal void SetMiterLimit(float value, EntryWriter writer)
	{
		if (value != currentState.GetMiterLimit())
		{
			currentState.SetMiterLimit(value);
			writer.WriteStringLine(StringDecoder2.DecodeString(1580248398), PdfWriter2.FloatToString(value));
		}
	}

	internal void SetDashOffset(float value, EntryWriter writer)
	{
		if (value != currentState.GetGlobalAlpha())
		{
			currentState.SetGlobalAlpha(value);
			writer.WriteStringLine(StringDecoder2.DecodeString(1580245748), PdfWriter2.FloatToString(value));
		}
	}

	internal void SetLineCap(int value, EntryWriter writer)
	{
		if (value != currentState.GetJoinStyle())
		{
			currentState.SetJoinStyle(value);
			writer.WriteStringLine(StringDecoder2.DecodeString(1580245740), ValueConverter5.FormatInteger(value));
		}
	}

	internal void SetDashStyle(int value, EntryWriter writer)
	{
		if (value != currentState.GetBlendMode())
		{
			currentState.SetBlendMode(value);
			writer.WriteStringLine(StringDecoder2.DecodeString(1580245728), ValueConverter5.FormatInteger(value));
		}
	}

	internal void SetFlatness(float value, EntryWriter writer)
	{
		if (value != currentState.GetTolerance())
		{
			currentState.SetTolerance(value);
			writer.WriteStringLine(StringDecoder2.DecodeString(1580245640), PdfWriter2.FloatToString(value));
		}
	}

	private static void WriteScaleEffect(ScaleEffect effect, EntryWriter writer)
	{
		writer.WriteStringLine(StringDecoder2.DecodeString(1580245660), effect.GetName());
	}

	internal RectangleF TransformBounds(RectangleF bounds)
	{
		PointF[] points = new PointF[2];
		points[0] = new PointF(bounds.Left, bounds.Top);
		points[1] = new PointF(bounds.Right, bounds.Bottom);
		currentState.GetClipPath().ffsc(points);
		// The two corners are mapped and then normalized. For example, mapped corners (10,0) and
		// (2,6) give x 2, y 0, width 8 and height 6.
		return new RectangleF(Math.Min(points[0].X, points[1].X), Math.Min(points[0].Y, points[1].Y), Math.Abs(points[0].X - points[1].X), Math.Abs(points[0].Y - points[1].Y));
	}

	internal PointF TransformBounds(PointF point)
	{
		PointF[] points = new PointF[1] { point };
		currentState.GetClipPath().ffsc(points);
		return points[0];
	}

	internal RenderState4 GetState()
	{
		return currentState;
	}

	internal bool HasChanges()
	{
		return transparencyUsed;
	}

	internal bool HasTransparency()
	{
		// This returns true when either opacity is below 1. For example, fill 1 with stroke 0.5
		// gives true, and both at 1 gives false.
		if (currentState.GetFillOpacity() >= 1f)
		{
			return currentState.GetStrokeOpacity() < 1f;
		}
		return true;
	}
}

/*
 * Tracks the current graphics style while it writes drawing operators to a MaskEncoder. Each
 * setter skips writing when the tracked value already matches. ResetState must run before any
 * setter, because style starts out null. SaveState and RestoreState write their operators and push
 * or pop a style clone, so calls must pair. Transforms are prepended both to the output and to the
 * style's fill-style matrix, which TransformPoint and TransformRectangle then apply. Colours with
 * alpha below 255 also write a transparency state and mark the writer dirty.
 */
using System;
using System.Collections;

namespace Aspose.Diagram
{
	internal sealed class GraphicsStateWriter
	{
		/// <summary>
		/// Set once a colour with alpha below 255 is written; nothing here clears it.
		/// </summary>
		private bool dirty = false;
		private readonly BlockContext context;
		private GraphicStyle style = null;
		/// <summary>
		/// RestoreState on an empty stack makes Stack.Pop throw InvalidOperationException.
		/// </summary>
		private readonly Stack savedStyles = new Stack();

		internal GraphicsStateWriter(BlockContext context)
		{
			this.context = context;
		}

		internal void ResetState()
		{
			this.style = new GraphicStyle();
		}

		internal void SaveState(MaskEncoder writer)
		{
			writer.WriteRaw(StringTable.GetString2(-231472859));
			this.savedStyles.Push(this.style.Clone());
		}

		internal void RestoreState(MaskEncoder writer)
		{
			writer.WriteRaw(StringTable.GetString2(-231356001));
			this.style = (GraphicStyle)this.savedStyles.Pop();
		}

		internal void PrependTiled(TransformMatrix matrix, MaskEncoder writer)
		{
			// Splits a translation into equal pieces. Counts over 30 drop back to 1. For counts
			// above 1, translate(offset / segments) is prepended segments times, followed by the
			// matrix's linear part with zero offset, which together amount to the matrix itself.
			// For example, an offset of (100, 0) with 4 segments prepends translate(25, 0) four
			// times.
			int segments = matrix != null ? NumberFormatter.ComputeSegmentCount(matrix.GetOffsetX(), matrix.GetOffsetY()) : 0;
			if (segments > 30)
			{
				segments = 1;
			}
			if (segments > 1)
			{
				TransformMatrix step = new TransformMatrix();
				step.Translate(matrix.GetOffsetX() / segments, matrix.GetOffsetY() / segments);
				for (int i = 0; i < segments; i += 1)
				{
					this.PrependTransform(step, writer);
				}
				TransformMatrix linear = new TransformMatrix(matrix.GetM11(), matrix.GetM12(), matrix.GetM21(), matrix.GetM22(), 0f, 0f);
				this.PrependTransform(linear, writer);
			}
			else
			{
				this.PrependTransform(matrix, writer);
			}
		}

		private void PrependTransform(TransformMatrix matrix, MaskEncoder writer)
		{
			writer.WriteTypedString(matrix, StringTable.GetString2(-231469841));
			// The tracked matrix follows what was written, so TransformPoint and
			// TransformRectangle match the output.
			this.style.GetFillStyle().Multiply(matrix, System.Drawing.Drawing2D.MatrixOrder.Prepend);
		}

		internal void SetPaint(ObjectKindInfo kind, bool stroke, MaskEncoder writer)
		{
			if (stroke)
			{
				// The stroke paint is held in StartArrow and the fill paint in EndArrow. Both are
				// compared by reference, and nothing is written when the same object is already
				// set.
				if ((object)kind == (object)this.style.GetStartArrow())
				{
					return;
				}
				this.style.SetStartArrow(kind);
			}
			else
			{
				if ((object)kind == (object)this.style.GetEndArrow())
				{
					return;
				}
				this.style.SetEndArrow(kind);
			}
			writer.WriteLineThreeStrings(StringTable.GetString2(-231356009), kind.GetName(), stroke ? StringTable.GetString2(-231356314) : StringTable.GetString2(-231462086));
		}

		internal void SetPaintColor(ArgbColor color, bool stroke, MaskEncoder writer)
		{
			if (stroke)
			{
				// A plain colour marks its side as GetSecondary(). An early return needs both that
				// kind and an equal colour (compared with ==), so a colour sent after a SetPaint
				// call is always written.
				if ((object)this.style.GetStartArrow() == (object)ObjectKindInfo.GetSecondary() && color == this.style.GetStrokeColor())
				{
					return;
				}
				this.style.SetStartArrow(ObjectKindInfo.GetSecondary());
				this.style.SetStrokeColor(color);
			}
			else
			{
				if ((object)this.style.GetEndArrow() == (object)ObjectKindInfo.GetSecondary() && color == this.style.GetFillColor())
				{
					return;
				}
				this.style.SetEndArrow(ObjectKindInfo.GetSecondary());
				this.style.SetFillColor(color);
			}
			// With alpha below 255, alpha / 255 goes into ScaleX for stroke or ScaleY for fill
			// (alpha 128 gives about 0.502), and a transparency state carrying both values is
			// written. A later opaque colour resets only its own side to 1 and rewrites the state,
			// so the other side's alpha is kept.
			if (color.Alpha() < 255)
			{
				TransparencyState transparency = this.context.GetRenderer().GetTransparencyState();
				float alpha = color.Alpha() / 255f;
				if (stroke)
				{
					this.style.SetScaleX(alpha);
				}
				else
				{
					this.style.SetScaleY(alpha);
				}
				transparency.SetFillAlpha(this.style.GetScaleY());
				transparency.SetStrokeAlpha(this.style.GetScaleX());
				WriteTransparency(transparency, writer);
				this.dirty = true;
			}
			else if (this.IsScaledDown())
			{
				TransparencyState opaque = this.context.GetRenderer().GetTransparencyState();
				if (stroke)
				{
					this.style.SetScaleX(1f);
				}
				else
				{
					this.style.SetScaleY(1f);
				}
				opaque.SetFillAlpha(this.style.GetScaleY());
				opaque.SetStrokeAlpha(this.style.GetScaleX());
				WriteTransparency(opaque, writer);
			}
			// The colour operator follows any transparency operator.
			writer.WriteLineThreeStrings(StringTable.GetString2(-231417193), NumberFormatter.FormatColor(color), stroke ? StringTable.GetString2(-231356304) : StringTable.GetString2(-231356289));
		}

		internal void SetLineWidth(float width, MaskEncoder writer)
		{
			// Each setter here compares against its tracked slot exactly, floats included. The
			// slots are Offset for line width, Pattern and Opacity for font and size, Width for
			// join, Thickness for dash offset, Rotation for dash length, Dash for start cap,
			// Repeat for end cap and MiterLimit.
			if (width == this.style.GetOffset())
			{
				return;
			}
			this.style.SetOffset(width);
			writer.WriteLineKeyValue(StringTable.GetString2(-231356343), NumberFormatter.FormatFloat(width));
		}

		internal void SetFontFace(FontBase font, float size, MaskEncoder writer)
		{
			// The font is compared by reference. A different font object or a different size
			// rewrites both.
			if (((object)font == (object)this.style.GetPattern()) && (size == this.style.GetOpacity()))
			{
				return;
			}
			this.style.SetPattern(font);
			this.style.SetOpacity(size);
			writer.WriteLineThreeStrings(StringTable.GetString2(-231356322), font.GetCachedName(), NumberFormatter.FormatFloat(size));
		}

		internal void SetLineJoin(int join, MaskEncoder writer)
		{
			if (join == this.style.GetWidth())
			{
				return;
			}
			this.style.SetWidth(join);
			writer.WriteLineKeyValue(StringTable.GetString2(-231356376), ValueFormatter.FormatIntInvariant(join));
		}

		internal void SetDashOffset(float offset, MaskEncoder writer)
		{
			if (offset == this.style.GetThickness())
			{
				return;
			}
			this.style.SetThickness(offset);
			writer.WriteLineKeyValue(StringTable.GetString2(-231356355), NumberFormatter.FormatFloat(offset));
		}

		internal void SetDashLength(float length, MaskEncoder writer)
		{
			if (length == this.style.GetRotation())
			{
				return;
			}
			this.style.SetRotation(length);
			writer.WriteLineKeyValue(StringTable.GetString2(-231356366), NumberFormatter.FormatFloat(length));
		}

		internal void SetStartCap(int cap, MaskEncoder writer)
		{
			if (cap == this.style.GetDash())
			{
				return;
			}
			this.style.SetDash(cap);
			writer.WriteLineKeyValue(StringTable.GetString2(-231356410), ValueFormatter.FormatIntInvariant(cap));
		}

		internal void SetEndCap(int cap, MaskEncoder writer)
		{
			if (cap == this.style.GetRepeat())
			{
				return;
			}
			this.style.SetRepeat(cap);
			writer.WriteLineKeyValue(StringTable.GetString2(-231356390), ValueFormatter.FormatIntInvariant(cap));
		}

		internal void SetMiterLimit(float limit, MaskEncoder writer)
		{
			if (limit == this.style.GetMiterLimit())
			{
				return;
			}
			this.style.SetMiterLimit(limit);
			writer.WriteLineKeyValue(StringTable.GetString2(-231356178), NumberFormatter.FormatFloat(limit));
		}

		private static void WriteTransparency(TransparencyState transparency, MaskEncoder writer)
		{
			writer.WriteLineKeyValue(StringTable.GetString2(-231356190), transparency.GetCachedName());
		}

		internal System.Drawing.RectangleF TransformRectangle(System.Drawing.RectangleF rectangle)
		{
			// Only two opposite corners are transformed, then min and abs rebuild an axis-aligned
			// rectangle. A scale of (2, -1) on (0, 0, 10, 10) gives corners (0, 0) and (20, -10),
			// and so the rectangle (0, -10, 20, 10).
			System.Drawing.PointF[] corners = new System.Drawing.PointF[2];
			corners[0] = new System.Drawing.PointF(rectangle.Left, rectangle.Top);
			corners[1] = new System.Drawing.PointF(rectangle.Right, rectangle.Bottom);
			this.style.GetFillStyle().TransformPoints(corners);
			System.Drawing.RectangleF result = new System.Drawing.RectangleF(Math.Min(corners[0].X, corners[1].X), Math.Min(corners[0].Y, corners[1].Y), System.Math.Abs(corners[0].X - corners[1].X), System.Math.Abs(corners[0].Y - corners[1].Y));
			return result;
		}

		internal System.Drawing.PointF TransformPoint(System.Drawing.PointF point)
		{
			System.Drawing.PointF[] points = new System.Drawing.PointF[1];
			points[0] = point;
			this.style.GetFillStyle().TransformPoints(points);
			return points[0];
		}

		internal GraphicStyle GetState()
		{
			return this.style;
		}

		internal bool IsDirty()
		{
			return this.dirty;
		}

		internal bool IsScaledDown()
		{
			// True if either alpha slot is below 1, meaning some transparency is active.
			return this.style.GetScaleX() < 1f || this.style.GetScaleY() < 1f;
		}
	}
}

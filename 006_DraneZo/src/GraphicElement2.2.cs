/*
 * Text segment that places a glyph, either by a NamedKey or by an integer code. An instance with
 * neither set (key null, code -1) acts as a template. When ThrowUnsupported runs on a template, it
 * needs a NamedKey or IntegerValue on the stack. It builds a matrix from the current font's four
 * values, translated to the current point, and applies it to the canvas state. It then pushes a
 * new element that carries the key or code and the matrix scales, dispatches it, and returns
 * false. An element that already has its key or code instead shifts by its Outline offsets, pops a
 * node and adds a relative segment to the current path.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

[Serializable]
internal sealed class GraphicElement2 : TextSegment4
{
	private NamedKey key;
	/// <summary>
	/// -1 means no code; with a null key this marks the instance as a template.
	/// </summary>
	private int code = -1;
	public GraphicElement2()
	{
	}
	public GraphicElement2(NamedKey key, int fontType, float sx, float sy) : base((string)null, (double)sx, (double)sy, fontType, (TextRunBuilder2)null)
	{
		this.key = key;
	}
	public GraphicElement2(int code, int fontType, float sx, float sy) : base((string)null, (double)sx, (double)sy, fontType, (TextRunBuilder2)null)
	{
		this.code = code;
	}
	/// <summary>
	/// Leaves key null and code at its initializer value of -1, so a deserialized instance behaves
	/// as a template.
	/// </summary>
	public GraphicElement2(SerializationInfo info, StreamingContext context)
	{
	}
	public override string GetKind()
	{
		return StringTable5.Lookup(-845028760);
	}
	public override bool ThrowUnsupported(EvalStack stack)
	{
		CanvasState2 state = stack.__n9ceaa4ac80af10b144b7e2f3();
		if (key == null)
		{
			if (code == -1)
			{
				if (stack.MatchesTypes(typeof(NamedKey)) || stack.MatchesTypes(typeof(IntegerValue)))
				{
					PointF point;
					PointF? currentPoint = state.GetCurrentPoint();
					// Without a current point there is no origin for the matrix, so an error is
					// reported and the call ends with true.
					if (!currentPoint.HasValue)
					{
						DocumentItem.ReportError(stack, new PlaceholderOperator());
						return true;
					}
					point = currentPoint.Value;
					float num = point.X;
					point = currentPoint.Value;
					float num2 = point.Y;
					int fontType = state.__nfdba9b1932336ea9e0d8addd().__nf631a28103995a3e1fbf8fe7();
					if (fontType == 0)
					{
						// The error is reported without returning, so processing goes on with font
						// type 0.
						DocumentItem.ReportError(stack, new NullMarker());
					}
					// For font type 42 with the flag set, the style is applied and the flag
					// cleared, so later calls skip this step.
					if (fontType == 42 && state.__nfdba9b1932336ea9e0d8addd().__n70481821b098dccc47f1c946())
					{
						FontEmbedder.ApplyFontStyle(state.__nfdba9b1932336ea9e0d8addd(), stack);
						state.__nfdba9b1932336ea9e0d8addd().__nb386eff96bb0feebba333b2c(false);
					}
					float[] value = state.__nfdba9b1932336ea9e0d8addd().__nf0131afcee90bb640127ef83(StringTable5.Lookup(-844877527)).__n7bc163d4d43b246db4aff9d3();
					// Example: values {10,0,0,10} at current point (5,7) give elements
					// {10,0,0,10,5,7}, so num3 and num4 are both 10.
					Matrix matrix = new Matrix(value[0], value[1], value[2], value[3], num, num2);
					float num3 = matrix.Elements[0];
					float num4 = matrix.Elements[3];
					stack.PushDefaultTimestamp();
					state.__n892fece9082bb4022bf7ac5d(matrix);
					stack.__nabea2c66d3e909f4f17241a1().__n6759cbaf1b2fc70a34d41d40();
					// Matches the earlier type check: a NamedKey is consumed, otherwise the
					// integer on top is read.
					if (stack.MatchesTypes(typeof(NamedKey)))
					{
						NamedKey namedKey = stack.__nd75c04a6d52efde3e7a5cf8c();
						GraphicElement2 element = new GraphicElement2(namedKey, fontType, num3, num4);
						((ObjectList)stack.__nabea2c66d3e909f4f17241a1()).Push(element);
						DispatchCodeWithToken(stack, 0, namedKey);
						// The new element gets this template's Outline only after the dispatch
						// call.
						element.Outline = this.Outline;
						return false;
					}
					IntegerValue intValue = stack.PeekAsIntValue();
					GraphicElement2 element2 = new GraphicElement2(intValue.GetInt(), fontType, num3, num4);
					((ObjectList)stack.__nabea2c66d3e909f4f17241a1()).Push(element2);
					DispatchCode(stack, intValue.GetInt());
					element2.Outline = this.Outline;
					return false;
				}
				DocumentItem.ReportError(stack, new UnsupportedError());
				return true;
			}
		}
		// The offset shift applies only when the outline has a nonzero count or a non-null fddv,
		// and a positive offset or is a GlyphShape.
		if (Outline != null)
		{
			if (Outline.__n10fbfc2b04e5c91447c1bb29() != 0 || Outline.fddv() != null)
			{
				if (Outline.fddk > 0f || Outline.fddl > 0f || Outline is GlyphShape)
				{
					state.Translate(Outline.fddk, Outline.fddl);
				}
			}
		}
		PointF start = state.GetCurrentPoint().Value;
		stack.PopNode();
		PointF end = stack.__n9ceaa4ac80af10b144b7e2f3().GetCurrentPoint().Value;
		// Example: start (2,3), end (10,9), scaleX 2, scaleY 1 give a segment of (10-4, 9-3) =
		// (6,6).
		stack.__n9ceaa4ac80af10b144b7e2f3().GetCurrentPath().bjxd((float)(end.X - start.X * scaleX), (float)(end.Y - start.Y * scaleY));
		return true;
	}
}

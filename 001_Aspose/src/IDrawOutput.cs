/*
 * Tracks the current drawing style and writes a command to the BinaryPropertyWriter only when a
 * setter changes a value. SaveState and RestoreState write paired commands and keep the local
 * state on a stack, so later change checks compare against the restored values. The transform
 * helpers only apply the state's matrix to points and rectangles locally; nothing about the
 * transform is written to the output.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

#pragma warning disable CS1591

internal sealed class IDrawOutput
{
	/// <summary>
	/// This is the last style written, used to suppress repeated commands. It is replaced wholesale
	/// by RestoreState.
	/// </summary>
	private DrawingStyle state;

	private readonly BinaryPropertyWriter writer;

	/// <summary>
	/// Holds clones of the state, one pushed per SaveState.
	/// </summary>
	private Stack savedStates = new Stack();

	internal IDrawOutput(BinaryPropertyWriter output)
	{
		writer = output;
		state = new DrawingStyle();
	}

	internal DrawingStyle CurrentState()
	{
		return state;
	}

	/// <summary>
	/// The check compares full ARGB, so a change in alpha alone still emits a command, but only R,
	/// G and B are written. Primary and secondary colors use different command kinds and are
	/// tracked separately.
	/// </summary>
	internal void SetColor(Color color, bool secondary)
	{
		if (secondary)
		{
			if (color.ToArgb() == state.GetSecondaryColor().ToArgb())
			{
				return;
			}
			state.SetSecondaryColor(color);
			DeferredItems items = new DeferredItems(CommandKind.fq, new System.Collections.Generic.List<CommandArgument>());
			items.AddItem(new CommandArgument(ArgumentKind.RGBColor, new byte[3] { color.R, color.G, color.B }));
			items.ApplyTo(writer);
		}
		else
		{
			if (color.ToArgb() == state.GetPrimaryColor().ToArgb())
			{
				return;
			}
			state.SetPrimaryColor(color);
			DeferredItems items2 = new DeferredItems(CommandKind.eh, new System.Collections.Generic.List<CommandArgument>());
			items2.AddItem(new CommandArgument(ArgumentKind.RGBColor, new byte[3] { color.R, color.G, color.B }));
			items2.ApplyTo(writer);
		}
	}

	/// <summary>
	/// The state keeps the exact float but the command carries it truncated to int. For example,
	/// 2.7 is written as 2, and a later 2.7 emits nothing.
	/// </summary>
	internal void SetPenWidth(float width)
	{
		if (width != state.GetLineWidth())
		{
			state.SetLineWidth(width);
			DeferredItems items = new DeferredItems(CommandKind.fr, new System.Collections.Generic.List<CommandArgument>());
			items.AddItem(new CommandArgument(ArgumentKind.PenWidth, (int)width));
			items.ApplyTo(writer);
		}
	}

	internal void SetLineCapStyle(int style)
	{
		if (style != state.GetStartIndex())
		{
			state.SetStartIndex(style);
			DeferredItems items = new DeferredItems(CommandKind.fg, new System.Collections.Generic.List<CommandArgument>());
			items.AddItem(new CommandArgument(ArgumentKind.LineCapStyle, style));
			items.ApplyTo(writer);
		}
	}

	internal void SetLineJoinStyle(int style)
	{
		if (style != state.GetEndIndex())
		{
			state.SetEndIndex(style);
			DeferredItems items = new DeferredItems(CommandKind.fh, new System.Collections.Generic.List<CommandArgument>());
			items.AddItem(new CommandArgument(ArgumentKind.LineJoinStyle, style));
			items.ApplyTo(writer);
		}
	}

	/// <summary>
	/// As with pen width, the stored limit stays a float while the written value is truncated.
	/// </summary>
	internal void SetMiterLength(float length)
	{
		if (length != state.GetMiterLimit())
		{
			state.SetMiterLimit(length);
			DeferredItems items = new DeferredItems(CommandKind.fi, new System.Collections.Generic.List<CommandArgument>());
			items.AddItem(new CommandArgument(ArgumentKind.MiterLength, (int)length));
			items.ApplyTo(writer);
		}
	}

	/// <summary>
	/// Unlike the other setters, this one compares nothing and records nothing in the state, so
	/// every call writes a command. The offset and each dash length are truncated to int.
	/// </summary>
	internal void SetDashPattern(float[] pattern, float offset)
	{
		DeferredItems items = new DeferredItems(CommandKind.ff, new System.Collections.Generic.List<CommandArgument>());
		items.AddItem(new CommandArgument(ArgumentKind.DashOffset, (int)offset));
		int[] array = new int[pattern.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (int)pattern[i];
		}
		items.AddItem(new CommandArgument(ArgumentKind.LineDashStyle, array));
		items.ApplyTo(writer);
	}

	/// <summary>
	/// The shape's path commands are written first through an emitter bound to this output. The
	/// clip command that follows then applies to that path with interior mode.
	/// </summary>
	internal void SetClipRegion(FilledShape shape)
	{
		PathCommandEmitter emitter = new PathCommandEmitter(null, writer, this, true);
		shape.WriteTo(emitter);
		DeferredItems items = new DeferredItems(CommandKind.du, new System.Collections.Generic.List<CommandArgument>());
		items.AddItem(new CommandArgument(ArgumentKind.ClipRegion, ClipMode.Interior));
		items.ApplyTo(writer);
	}

	/// <summary>
	/// A clone is pushed so that setters called after saving do not alter the saved copy.
	/// </summary>
	internal void SaveState()
	{
		new DeferredItems(CommandKind.bt, null).ApplyTo(writer);
		savedStates.Push(state.Clone());
	}

	/// <summary>
	/// This must pair with an earlier SaveState. Popping an empty Stack throws
	/// InvalidOperationException.
	/// </summary>
	internal void RestoreState()
	{
		new DeferredItems(CommandKind.bs, null).ApplyTo(writer);
		state = savedStates.Pop() as DrawingStyle;
	}

	/// <summary>
	/// This changes the state's matrix in place with Matrix.Multiply's default prepend order.
	/// Because SaveState clones the state, RestoreState brings the previous transform back.
	/// </summary>
	internal void MultiplyTransform(Matrix matrix)
	{
		state.GetTransform().Multiply(matrix);
	}

	internal PointF TransformPoint(PointF point)
	{
		PointF[] array = new PointF[1] { point };
		state.GetTransform().TransformPoints(array);
		return array[0];
	}

	/// <summary>
	/// Each entry must be a PointF or the unboxing cast throws. The points go into a new array,
	/// which is what gets transformed.
	/// </summary>
	internal PointF[] TransformPointList(ArrayList points)
	{
		PointF[] array = new PointF[points.Count];
		for (int i = 0; i < points.Count; i++)
		{
			PointF pointF = (PointF)points[i];
			array[i] = new PointF(pointF.X, pointF.Y);
		}
		state.GetTransform().TransformPoints(array);
		return array;
	}

	internal PointF[] TransformPointArray(PointF[] points)
	{
		return ApplyMatrixToPoints(points, state.GetTransform());
	}

	internal static PointF[] ApplyMatrixToPoints(PointF[] points, Matrix matrix)
	{
		PointF[] array = new PointF[points.Length];
		for (int i = 0; i < points.Length; i++)
		{
			PointF pointF = points[i];
			array[i] = new PointF(pointF.X, pointF.Y);
		}
		matrix.TransformPoints(array);
		return array;
	}

	internal RectangleF TransformRectangle(RectangleF rect)
	{
		return ApplyMatrixToRectangle(rect, state.GetTransform());
	}

	/// <summary>
	/// Returns the axis-aligned bounds of the four transformed corners. For example, a 90 degree
	/// rotation maps (0,0,10,20) to corners (0,0), (0,10), (-20,10) and (-20,0), giving the
	/// rectangle (-20,0,20,10).
	/// </summary>
	internal static RectangleF ApplyMatrixToRectangle(RectangleF rect, Matrix matrix)
	{
		PointF[] array = new PointF[4]
		{
			new PointF(rect.Left, rect.Top),
			new PointF(rect.Right, rect.Top),
			new PointF(rect.Right, rect.Bottom),
			new PointF(rect.Left, rect.Bottom)
		};
		matrix.TransformPoints(array);
		// The extremes start at the opposite limits so the first corner sets all four.
		float num = float.MaxValue;
		float num2 = float.MinValue;
		float num3 = float.MaxValue;
		float num4 = float.MinValue;
		PointF[] array2 = array;
		foreach (PointF pointF in array2)
		{
			if (pointF.X < num)
			{
				num = pointF.X;
			}
			if (pointF.X > num2)
			{
				num2 = pointF.X;
			}
			if (pointF.Y < num3)
			{
				num3 = pointF.Y;
			}
			if (pointF.Y > num4)
			{
				num4 = pointF.Y;
			}
		}
		return new RectangleF(num, num3, num2 - num, num4 - num3);
	}
}

/*
 * Rewrites the current clip region as a list of path operators. An optional "mcs" entry comes
 * first, then the clip bounds as a rectangle, then every point of the clip path turned into m, l,
 * c and h entries. The list is pushed onto the stack as one disabled ValueList3. A boolean on the
 * stack decides whether "mcs" is emitted. An error is reported instead when the current matrix
 * cannot be inverted or the path holds a point type the switch does not handle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

[global::System.Serializable]
internal sealed class GraphicsPathOperator : ActionRegistry
{
	public GraphicsPathOperator()
	{
		// On a new instance initialized is still false, so the parameter types are always set
		// here.
		if (!this.initialized)
		{
			this.InitializeParameterTypes();
			this.initialized = true;
		}
	}

	public GraphicsPathOperator(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetName()
	{
		return "ClippingPathCommand";
	}

	private void InitializeParameterTypes()
	{
		this.parameterTypes = new Type[]
		{
			typeof(BoolValue)
		};
	}

	public override bool Execute(EvalStack stack)
	{
		bool flag = stack.PeekAsBoolValue().GetValue();
		if (stack.GetGraphicsState().GetMatrix().IsInvertible)
		{
			stack.GetGraphicsState().GetMatrix().Clone().Invert();
		}
		else
		{
			// The error is reported, but the method still returns true and pushes nothing.
			DocumentItem.ReportError(stack, new EmptyResultMarker());
			return true;
		}
		GraphicsPath path = stack.GetGraphicsState().GetClipRegion().GetPath();
		List<DocumentItem> list = new List<DocumentItem>();
		if (flag)
		{
			list.Add(new NamedKey("mcs", true));
		}
		// Clip bounds go out as left, top, width and height, followed by "re".
		RectangleF bounds = stack.GetGraphicsState().GetClipRegion().GetBounds();
		list.Add(new DoubleValue((double)bounds.Left));
		list.Add(new DoubleValue((double)bounds.Top));
		list.Add(new DoubleValue((double)bounds.Width));
		list.Add(new DoubleValue((double)bounds.Height));
		list.Add(new NamedKey("re", true));
		// Index into PathPoints: move and line entries consume one point each, and each Bezier
		// segment of three type-3 entries consumes three.
		int num = 0;
		// Example: types 0, 3, 3, 3, 129 emit m from point 0, c from points 1 to 3, then l and h
		// from point 4.
		for (int i = 0; i < path.PathTypes.Length; i++)
		{
			int num2 = path.PathTypes[i];
			switch (num2)
			{
			case 0:
				list.Add(new DoubleValue((double)path.PathPoints[num].X));
				list.Add(new DoubleValue((double)path.PathPoints[num].Y));
				list.Add(new NamedKey("m", true));
				num++;
				break;
			case 1:
				list.Add(new DoubleValue((double)path.PathPoints[num].X));
				list.Add(new DoubleValue((double)path.PathPoints[num].Y));
				list.Add(new NamedKey("l", true));
				num++;
				break;
			case 3:
				list.Add(new DoubleValue((double)path.PathPoints[num].X));
				list.Add(new DoubleValue((double)path.PathPoints[num].Y));
				list.Add(new DoubleValue((double)path.PathPoints[num + 1].X));
				list.Add(new DoubleValue((double)path.PathPoints[num + 1].Y));
				list.Add(new DoubleValue((double)path.PathPoints[num + 2].X));
				list.Add(new DoubleValue((double)path.PathPoints[num + 2].Y));
				list.Add(new NamedKey("c", true));
				num += 3;
				// Together with the loop's own increment, this moves i past all three type entries
				// of the segment.
				i += 2;
				break;
			default:
				// Type 129 is a line point with the close-subpath flag. It emits the line, then "h",
				// and advances the point index.
				if (num2 == 129)
				{
					list.Add(new DoubleValue((double)path.PathPoints[num].X));
					list.Add(new DoubleValue((double)path.PathPoints[num].Y));
					list.Add(new NamedKey("l", true));
					list.Add(new NamedKey("h", true));
					num++;
				}
				else
				{
					// A Bezier point carrying the close flag (type 131) also lands here and ends
					// with an error.
					DocumentItem.ReportError(stack, new DisplayNameProvider());
					return true;
				}
				break;
			}
		}
		ValueList3 values = new ValueList3(list.ToArray(), stack.IsBusy());
		values.Disable();
		stack.Push(values);
		return true;
	}

	private bool initialized;

	private double[] coefficients = new double[6];
}

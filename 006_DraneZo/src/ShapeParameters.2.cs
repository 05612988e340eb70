/*
 * Carries a shape's bounds, depth, angle, scale and several style integers as plain fields; only
 * the context and width go to the BorderLine base.
 */
using System;

internal sealed class ShapeParameters : BorderLine
{
	
	internal int Left;
	internal int Top;
	internal int Right;
	internal int Bottom;
	internal int Depth;
	internal double Scale;
	internal double Angle;
	internal int Flags;
	internal int Kind;
	internal int Weight;
	internal int Alignment;
	internal int Layer;
	internal int Tint;
	internal int Order;
	
	/// <summary>
	/// Each argument is copied to its field unchanged; note that angle comes before scale here,
	/// while the fields declare Scale first.
	/// </summary>
	internal ShapeParameters(ModuleContext context, int left, int top, int width, int right, int bottom, int depth, double angle, double scale, int flags, int kind, int weight, int alignment, int layer, int tint, int order)
		: base(context, width)
	{
		Right = right;
		Bottom = bottom;
		Depth = depth;
		Left = left;
		Top = top;
		Angle = angle;
		Scale = scale;
		Flags = flags;
		Kind = kind;
		Weight = weight;
		Alignment = alignment;
		Layer = layer;
		Tint = tint;
		Order = order;
	}
}

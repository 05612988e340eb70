/*
 * Mutable value type holding two ushort codes and seven int measurements, each exposed through a
 * same-named getter and setter pair with no checks. Because it is a struct, assignment copies it,
 * so a setter called on a copy leaves the original unchanged.
 */
using System.Diagnostics;

internal struct ShapeMetrics
{
	/// <summary>
	/// DebuggerBrowsable(Never) hides these fields in debugger variable windows, so their values
	/// show only through the accessor methods.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ushort kind;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ushort style;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int left;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int top;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int right;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int bottom;

	/// <summary>
	/// Width, Height and Depth are stored on their own; nothing here derives them from Left, Right,
	/// Top or Bottom.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int width;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int height;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int depth;

	internal ushort Kind()
	{
		return kind;
	}

	internal void Kind(ushort value)
	{
		kind = value;
	}

	internal ushort Style()
	{
		return style;
	}

	internal void Style(ushort value)
	{
		style = value;
	}

	internal int Left()
	{
		return left;
	}

	internal void Left(int value)
	{
		left = value;
	}

	internal int Top()
	{
		return top;
	}

	internal void Top(int value)
	{
		top = value;
	}

	internal int Right()
	{
		return right;
	}

	internal void Right(int value)
	{
		right = value;
	}

	internal int Bottom()
	{
		return bottom;
	}

	internal void Bottom(int value)
	{
		bottom = value;
	}

	internal int Width()
	{
		return width;
	}

	internal void Width(int value)
	{
		width = value;
	}

	internal int Height()
	{
		return height;
	}

	internal void Height(int value)
	{
		height = value;
	}

	internal int Depth()
	{
		return depth;
	}

	internal void Depth(int value)
	{
		depth = value;
	}
}

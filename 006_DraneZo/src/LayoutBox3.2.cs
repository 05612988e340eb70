/*
 * Holds a layout node's position, size, children list, style, opacity and rotation as a value
 * type, with a getter and a setter for each field and a constructor that fills all of them.
 */
using System.Collections.Generic;

internal struct LayoutBox3 : ILayoutNode3
{
	private int x;

	private int y;

	/// <summary>
	/// Copies of this struct share the same list object, so a child added through one copy is
	/// visible in every copy.
	/// </summary>
	private List<ILayoutNode3> children;

	private int width;

	private int height;

	private FontBase2 style;

	private float opacity;

	private float rotation;

	/// <summary>
	/// Assigning default first zeroes every field, which C# requires before a struct constructor
	/// may call its own setters. Width is the last parameter, after rotation, unlike the field
	/// order.
	/// </summary>
	public LayoutBox3(int x, int y, FontBase2 style, List<ILayoutNode3> children, int height, float opacity, float rotation, int width)
	{
		this = default(LayoutBox3);
		SetX(x);
		SetY(y);
		SetStyle(style);
		SetChildren(children);
		SetHeight(height);
		SetOpacity(opacity);
		SetRotation(rotation);
		SetWidth(width);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetX()
	{
		return x;
	}

	/// <summary>
	/// Setters store values as given, with no range checks. Because this is a struct, calling them
	/// on a copy returned from a property or list leaves the original unchanged.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public void SetX(int value)
	{
		x = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetY()
	{
		return y;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetY(int value)
	{
		y = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public List<ILayoutNode3> GetChildren()
	{
		return children;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetChildren(List<ILayoutNode3> value)
	{
		children = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetWidth()
	{
		return width;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetWidth(int value)
	{
		width = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetHeight()
	{
		return height;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetHeight(int value)
	{
		height = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public FontBase2 GetStyle()
	{
		return style;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetStyle(FontBase2 value)
	{
		style = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float GetOpacity()
	{
		return opacity;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetOpacity(float value)
	{
		opacity = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float GetRotation()
	{
		return rotation;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetRotation(float value)
	{
		rotation = value;
	}
}

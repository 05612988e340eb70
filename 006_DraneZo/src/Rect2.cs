/*
 * Wraps four CSS primitive values, set once in the constructor, as a read-only object tagged Rect
 * with top, right, bottom and left properties.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("Rect")]
[Scope(ElementKind.Interface)]
internal sealed class Rect2 : ObservableModel
{
	private readonly CssPrimitiveValue top;

	private readonly CssPrimitiveValue right;

	private readonly CssPrimitiveValue bottom;

	private readonly CssPrimitiveValue left;

	/// <summary>
	/// Arguments run clockwise from the top, and the references are stored as given.
	/// </summary>
	internal Rect2(CssPrimitiveValue top, CssPrimitiveValue right, CssPrimitiveValue bottom, CssPrimitiveValue left)
	{
		this.top = top;
		this.right = right;
		this.bottom = bottom;
		this.left = left;
	}

	[Tag("top")]
	public CssPrimitiveValue Top
	{
		get
		{
			return top;
		}
	}

	[Tag("right")]
	public CssPrimitiveValue Right
	{
		get
		{
			return right;
		}
	}

	[Tag("bottom")]
	public CssPrimitiveValue Bottom
	{
		get
		{
			return bottom;
		}
	}

	[Tag("left")]
	public CssPrimitiveValue Left
	{
		get
		{
			return left;
		}
	}
}

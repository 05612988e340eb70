/*
 * A layout box that can wrap one ContentGroup2. The constructor keeps the given rectangle and sets
 * the Slot32 property to true.
 */
using System;
using System.Drawing;

internal sealed class Margins8 : LayoutBox7, IBoundsProvider2
{
	private ContentGroup2 element;
	private RectangleF bounds;
	private bool flag;

	public Margins8(RectangleF bounds)
	{
		this.bounds = bounds;
		SetProperty(TypeRegistry5.Slot32, true);
	}

	public void SetElement(ContentGroup2 val)
	{
		element = val;
	}

	public ContentGroup2 GetElement()
	{
		return element;
	}

	public void SetFlag(bool val)
	{
		flag = val;
	}

	public bool GetFlag()
	{
		return flag;
	}

	public RectangleF GetBounds()
	{
		// Until SetFlag(true) is called, this returns RectangleF.Empty; after that it returns a
		// rectangle at the origin using the box's own width and height, independent of the
		// constructor rectangle.
		if (!flag)
		{
			return RectangleF.Empty;
		}

		float x = 0f;
		float y = 0f;
		float width = GetWidth();
		return new RectangleF(x, y, width, (float)GetHeight());
	}

	public RectangleF GetBounds8()
	{
		return bounds;
	}

	public object ReadValue()
	{
		throw new NotSupportedException();
	}

	public override void OnRender(ILayoutSource generator)
	{
		// With no element set, rendering draws nothing.
		if (element != null)
		{
			element.OnRender(generator);
		}
	}
}

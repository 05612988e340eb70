/*
 * Drawable text box with fixed bounds and an editable name. Visitors reach it through WriteTo,
 * which calls Enter on the visitor, and writing it to a TextWriter outputs nothing.
 */
using System.Drawing;
using System.IO;

#pragma warning disable 1591 // remove XML header warning
internal sealed class TextElement : IDrawable2
{
	private readonly RectangleF bounds;

	private readonly bool isReference;

	private string name;

	public TextElement(RectangleF c, string e)
	{
		bounds = c;
		// A name with the reference prefix loses its first character and marks the element as a
		// reference.
		if (PathValidator.HasReferencePrefix(e))
		{
			isReference = true;
			name = e.Substring(1);
		}
		else
		{
			isReference = false;
			name = e;
		}
	}

	public RectangleF GetBounds()
	{
		return bounds;
	}

	public bool IsReference()
	{
		return isReference;
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string c)
	{
		name = c;
	}

	public override void WriteTo(ShapeVisitor c)
	{
		c.Enter(this);
	}

	public override void WriteToTextWriter(TextWriter c)
	{
	}
}
#pragma warning restore 1591 // restore XML header warning

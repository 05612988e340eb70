/*
 * Exposes the geometry of an SVG rect element (x, y, width, height, rx, ry) to script through
 * DomName-tagged properties. Each property builds its AnimatedLength2 on first read, bound to this
 * element, a looked-up attribute name and the Length kind, and caches it in the matching field.
 * Reads then return the value from that cached object's accessor, so later reads reuse the same
 * animated length.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGRectElement")]
[Priority(PriorityLevel.High)]
internal sealed class ColorValue2 : ElementKind41
{
	/// <summary>
	/// Each of these six fields stays null until its property is first read, and no other code in
	/// this class assigns them.
	/// </summary>
	private AnimatedLength2 x;

	private AnimatedLength2 y;

	private AnimatedLength2 width;

	private AnimatedLength2 height;

	private AnimatedLength2 rx;

	private AnimatedLength2 ry;

	[DomName("x")]
	public LengthValue4 X
	{
		get
		{
			// Building on demand means an element whose x is never read never allocates an
			// animated length for it; the same pattern repeats for the other five properties.
			if (x == null)
			{
				x = new AnimatedLength2(this, StringTable5.Lookup(-844726322), ResourceDictionary.Length);
			}
			return x.__n239081240f4a52041fe794af();
		}
	}

	[DomName("y")]
	public LengthValue4 Y
	{
		get
		{
			if (y == null)
			{
				y = new AnimatedLength2(this, StringTable5.Lookup(-844726311), ResourceDictionary.Length);
			}
			return y.__n239081240f4a52041fe794af();
		}
	}

	[DomName("width")]
	public LengthValue4 Width
	{
		get
		{
			if (width == null)
			{
				width = new AnimatedLength2(this, StringTable5.Lookup(-844738425), ResourceDictionary.Length);
			}
			return width.__n239081240f4a52041fe794af();
		}
	}

	[DomName("height")]
	public LengthValue4 Height
	{
		get
		{
			if (height == null)
			{
				height = new AnimatedLength2(this, StringTable5.Lookup(-844736841), ResourceDictionary.Length);
			}
			return height.__n239081240f4a52041fe794af();
		}
	}

	[DomName("rx")]
	public LengthValue4 Rx
	{
		get
		{
			if (rx == null)
			{
				rx = new AnimatedLength2(this, StringTable5.Lookup(-844952430), ResourceDictionary.Length);
			}
			return rx.__n239081240f4a52041fe794af();
		}
	}

	[DomName("ry")]
	public LengthValue4 Ry
	{
		get
		{
			if (ry == null)
			{
				ry = new AnimatedLength2(this, StringTable5.Lookup(-844952423), ResourceDictionary.Length);
			}
			return ry.__n239081240f4a52041fe794af();
		}
	}
}

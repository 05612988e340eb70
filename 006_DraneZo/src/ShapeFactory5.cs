/*
 * Builds drawing elements such as images, shapes, polylines, text, groups, boxes, canvases, pens,
 * fills, colors, fonts and points from plain coordinates, through one shared instance. The text
 * builders share one pipeline: reject a null text or font name, build a FontSpec through
 * CreateFont, take bounds from measuring the text, and fall back to black when no color is given.
 * Container builders create an empty holder and add the given elements, and CreateCanvasWithOffset
 * nests them in a box carrying a matrix. CreateDefaultElement and CreateDefaultText build
 * placeholder elements, while IsDefaultElement tests an element against fixed placeholder
 * conditions per type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed class ShapeFactory5 : ElementFactory {

	/// <summary>
	/// Set once in the static constructor, so GetInstance always returns this same object.
	/// </summary>
	private static readonly ShapeFactory5 instance;

	static ShapeFactory5()
	{
		instance = new ShapeFactory5();
	}

	public static ShapeFactory5 GetInstance()
	{
		return instance;
	}

	public LayoutBlock CreateImageFromFile(float x, float y, float width, float height, FileInfo file)
	{
		// A null file is rejected before any disk access.
		ValidationHelpers.ThrowIfNull(file, StringDecoder2.GetString(1580696739));
		byte[] data = null;
		try
		{
			data = ReadFileBytes(file);
		}
		catch (IOException)
		{
			throw new ArgumentException(StringDecoder2.GetString(1579548981) + file.FullName);
		}
		catch (OutOfMemoryException)
		{
			throw new ArgumentException(StringDecoder2.GetString(1579548981) + file.FullName);
		}
		// Position and size are stored exactly as passed, together with the raw file bytes.
		return new LayoutBlock(new FloatPoint2(x, y), new BoundsRect(width, height), data);
	}

	public LayoutBlock CreateImageFromBytes(float x, float y, float width, float height, byte[] data)
	{
		// Only the byte array is checked; the coordinates and sizes are passed on as given.
		ValidationHelpers.ThrowIfNull(data, StringDecoder2.GetString(1579549164));
		return new LayoutBlock(new FloatPoint2(x, y), new BoundsRect(width, height), data);
	}

	public VisitableNode4 CreateTriangle(float x1, float y1, float x2, float y2, float x3, float y3, RgbaColor color)
	{
		// Three corners go to ImageTools.CreateCurve rather than straight to the VisitableNode4
		// constructor as in CreateQuad, and the color may be null, as CreateDefaultElement passes.
		FloatPoint2[] points = new FloatPoint2[3];
		points[0] = new FloatPoint2(x1, y1);
		points[1] = new FloatPoint2(x2, y2);
		points[2] = new FloatPoint2(x3, y3);
		return ImageTools.CreateCurve(points, color);
	}

	public PolylineShape CreatePolylineFromValues(RgbaColor color, params float[] values)
	{
		return new PolylineShape(values, color);
	}

	public PolylineShape CreatePolylineFromPoints(RgbaColor color, params FloatPoint2[] points)
	{
		return new PolylineShape(points, color);
	}

	public TargetBinding CreateLabel(string text, float x, float y)
	{
		// Only the text is checked for null here; no font is built for a label.
		ValidationHelpers.ThrowIfNull(text, StringDecoder2.GetString(1580696750));
		return new TargetBinding(new FloatPoint2(x, y), text);
	}

	public BoxLayout CreateFormattedText(string text, RgbaColor color, float x, float y, string fontName, FontStyle style, float fontSize, TextAlignment2 alignment = TextAlignment2.Left)
	{
		ValidationHelpers.ThrowIfNull(text, StringDecoder2.GetString(1580669769));
		ValidationHelpers.ThrowIfNull(fontName, StringDecoder2.GetString(1580593294));
		FontSpec font = CreateFont(fontName, fontSize, style);
		// Bounds come from measuring the whole text in the built font, so they change with the
		// font name, size and style.
		BoundsRect bounds = new BoundsRect(font.MeasureText(text));
		// A null color falls back to RgbaColor.Black; any other color is used as given.
		RgbaColor textColor = ((color == null) ? RgbaColor.Black : color);
		return new BoxLayout(font, textColor, new FloatPoint2(x, y), text, bounds, alignment);
	}

	public NoOpStyleHandler CreateTextGroup(string text, RgbaColor color, float x, float y, string fontName, FontStyle style, float fontSize)
	{
		// Same steps as CreateFormattedText, except the text is always centered and becomes the
		// only child of a new NoOpStyleHandler.
		ValidationHelpers.ThrowIfNull(text, StringDecoder2.GetString(1580669769));
		ValidationHelpers.ThrowIfNull(fontName, StringDecoder2.GetString(1580593294));
		FontSpec font = CreateFont(fontName, fontSize, style);
		BoundsRect bounds = new BoundsRect(font.MeasureText(text));
		RgbaColor textColor = ((color == null) ? RgbaColor.Black : color);
		NoOpStyleHandler group = new NoOpStyleHandler();
		group.AddChild(new BoxLayout(font, textColor, new FloatPoint2(x, y), text, bounds, TextAlignment2.Center));
		return group;
	}

	public NoOpStyleHandler CreateTextGroup(IList<ParseResult> elements, float x, float y, string fontName, FontStyle style, float fontSize)
	{
		// Both the element list and the font name must be non-null.
		ValidationHelpers.ThrowIfNull(elements, StringDecoder2.GetString(1579564891));
		ValidationHelpers.ThrowIfNull(fontName, StringDecoder2.GetString(1580593294));
		new BoundsRect(CreateFont(fontName, fontSize, style).MeasureText(StringDecoder2.GetString(1580665401)));
		NoOpStyleHandler group = new NoOpStyleHandler();
		// Each element is added as a child and then pointed back at the group as its parent, so
		// both links agree.
		foreach (ParseResult element in elements)
		{
			group.AddChild(element);
			element.SetParent(group);
		}
		return group;
	}

	public FixedItem CreateFixedText(string text, RgbaColor color, float x, float y, string fontName, FontStyle style, float fontSize)
	{
		ValidationHelpers.ThrowIfNull(text, StringDecoder2.GetString(1580669769));
		ValidationHelpers.ThrowIfNull(fontName, StringDecoder2.GetString(1580593294));
		// Same font, bounds and color steps as the other text builders, wrapped in a FixedItem
		// instead.
		FontSpec font = CreateFont(fontName, fontSize, style);
		BoundsRect bounds = new BoundsRect(font.MeasureText(text));
		RgbaColor textColor = ((color == null) ? RgbaColor.Black : color);
		return new FixedItem(font, textColor, new FloatPoint2(x, y), text, bounds);
	}

	public ObjectElement CreateTextElement(string text, RgbaColor color, float x, float y, string fontName, FontStyle style, float fontSize, TextAlignment2 alignment = TextAlignment2.Left)
	{
		ValidationHelpers.ThrowIfNull(text, StringDecoder2.GetString(1580669769));
		ValidationHelpers.ThrowIfNull(fontName, StringDecoder2.GetString(1580593294));
		// Same font, bounds and color steps again, with the result built as an ObjectElement.
		FontSpec font = CreateFont(fontName, fontSize, style);
		BoundsRect bounds = new BoundsRect(font.MeasureText(text));
		RgbaColor textColor = ((color == null) ? RgbaColor.Black : color);
		return new ObjectElement(font, textColor, new FloatPoint2(x, y), text, bounds);
	}

	public LayoutBox CreateFigure(params ParseResult[] elements)
	{
		LayoutBox box = new LayoutBox();
		// The box starts empty, so its children are exactly the params elements, in order.
		box.AddRange(elements);
		return box;
	}

	public LayoutBox CreateFigureAt(FloatPoint2 position, SizeF size, params ParseResult[] elements)
	{
		// Position and size are copied into new FloatPoint2 and SizeF values before the box is
		// built.
		LayoutBox box = new LayoutBox(new FloatPoint2(position.X, position.Y), new SizeF(size));
		box.AddRange(elements);
		return box;
	}

	public ContainerElement CreateContainer(params ParseResult[] elements)
	{
		ContainerElement container = new ContainerElement();
		container.AddRange(elements);
		return container;
	}

	public Offset2 CreateCanvas(float width, float height, params ParseResult[] elements)
	{
		// The canvas is sized first and the elements are then added directly as its children.
		Offset2 canvas = new Offset2(width, height);
		canvas.AddRange(elements);
		return canvas;
	}

	public Offset2 CreateCanvasWithOffset(float width, float height, float offsetX, float offsetY, params ParseResult[] elements)
	{
		Offset2 canvas = new Offset2(width, height);
		LayoutBox box = new LayoutBox();
		// The box carries a matrix whose first four values are 1, 0, 0, 1 with the offsets last;
		// the elements go into this box rather than onto the canvas.
		box.SetMatrix(new TransformMatrix4(1f, 0f, 0f, 1f, offsetX, offsetY));
		canvas.AddChild(box);
		box.AddRange(elements);
		return canvas;
	}

	public ItemListener CreateStyledPath(RgbaColor color, params ParseResult[] elements)
	{
		ItemListener path = new ItemListener();
		path.AddRange(elements);
		// The pen is built from the color alone and set after the elements are added.
		path.SetPen(new PenStyle2(color));
		return path;
	}

	public EnabledFlag2 CreateElementList(params ParseResult[] elements)
	{
		EnabledFlag2 list = new EnabledFlag2();
		list.AddRange(elements);
		return list;
	}

	public ParseResult CreateDefaultElement(Type type)
	{
		// Only two types are supported: VisitableNode4 gives a triangle with every coordinate zero
		// and a null color, and PolylineShape gives four zero values with a null color; any other
		// type throws ArgumentException.
		if (type == typeof(VisitableNode4))
		{
			return CreateTriangle(0f, 0f, 0f, 0f, 0f, 0f, null);
		}
		if (type == typeof(PolylineShape))
		{
			return CreatePolylineFromValues(null, new float[4]);
		}
		throw new ArgumentException(StringDecoder2.GetString(1579549180));
	}

	public bool IsDefaultElement(ParseResult element, Type type)
	{
		// For each supported type an element of another runtime type returns false, while an
		// unsupported type throws ArgumentException.
		if (type == typeof(VisitableNode4))
		{
			if ((object)element as VisitableNode4 == null)
			{
				return false;
			}
			VisitableNode4 shape = (VisitableNode4)(object)element;
			FourSlotState corners = shape.GetParent();
			FloatPoint2 origin = new FloatPoint2(0f, 0f);
			// A shape qualifies only with a null context and four equal corners, the last at the
			// origin; for example corners (0,0), (0,0), (0,0), (1,0) fail on the third-to-fourth
			// comparison.
			if (shape.GetContext() != null || (!corners.GetFirst().Equals(corners.GetSecond()) || !corners.GetSecond().Equals(corners.GetThird()) || !corners.GetThird().Equals(corners.GetFourth())))
			{
				return false;
			}
			return corners.GetFourth().Equals(origin);
		}
		if (type == typeof(PolylineShape))
		{
			if ((object)element as PolylineShape == null)
			{
				return false;
			}
			IList<FloatPoint2> points = ((PolylineShape)(object)element).GetPoints();
			// Requires exactly two points, both at (0, 0); one point or three zero points return
			// false.
			if (points.Count == 2)
			{
				if (points[0].X == 0f && points[0].Y == 0f && points[1].X == 0f)
				{
					return points[1].Y == 0f;
				}
			}
			return false;
		}
		if (type == typeof(BoxLayout))
		{
			if ((object)element as BoxLayout == null)
			{
				return false;
			}
			// Compares against the same decoded string that CreateDefaultText writes; a null label
			// gives false because Equals is called on the decoded string.
			return StringDecoder2.GetString(1579549093).Equals(((BoxLayout)(object)element).GetLabel());
		}
		throw new ArgumentException(StringDecoder2.GetString(1579549180));
	}

	public BoxLayout CreateDefaultText(string fontName, FontStyle style, float fontSize, float x, float y)
	{
		// The placeholder text is always black and left-aligned at the given point.
		return CreateFormattedText(StringDecoder2.GetString(1579549093), RgbaColor.Black, x, y, fontName, style, fontSize, TextAlignment2.Left);
	}

	public VisitableNode4 CreateQuad(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, RgbaColor color)
	{
		FloatPoint2 first = new FloatPoint2(x1, y1);
		FloatPoint2 second = new FloatPoint2(x2, y2);
		FloatPoint2 third = new FloatPoint2(x3, y3);
		FloatPoint2 fourth = new FloatPoint2(x4, y4);
		// All four corners go straight to the VisitableNode4 constructor together with the color.
		return new VisitableNode4(new FloatPoint2[4] { first, second, third, fourth }, color);
	}

	public Color CreateSystemColor(int red, int green, int blue)
	{
		// Color.FromArgb with three components gives an opaque color and throws ArgumentException
		// if any value lies outside 0 to 255.
		return Color.FromArgb(red, green, blue);
	}

	public VisitableNode4 CreateRectangle(FloatPoint2[] points, RgbaColor color)
	{
		// The point array and color are passed on unchecked, so the number of points is not
		// enforced here.
		return new VisitableNode4(points, color);
	}

	public PenStyle2 CreatePen(ResourceHolderBase2 fill, float width)
	{
		return new PenStyle2(fill, width);
	}

	public ResourceHolderBase2 CreateFilter(FillStyle2 style, RgbaColor color)
	{
		// Only FillStyle2.Solid is supported; any other style throws with the style's name
		// appended to the message.
		if (style != FillStyle2.Solid)
		{
			throw new ArgumentException(StringDecoder2.GetString(1579549116) + style.ToString());
		}
		return new Shape2(color);
	}

	private static byte[] ReadFileBytes(FileInfo file)
	{
		byte[] data;
		FileStream stream = null;
		// The stream is closed in finally, so the file is released whether reading succeeds or
		// throws, and any exception then propagates to CreateImageFromFile.
		try
		{
			stream = File.OpenRead(file.FullName);
			data = new byte[stream.Length];
			stream.Read(data, 0, Convert.ToInt32(stream.Length));
		}
		finally
		{
			if (stream != null)
			{
				stream.Close();
			}
		}
		return data;
	}

	public RgbaColor CreateColorFromRatios(float red, float green, float blue)
	{
		// Each ratio is scaled by 255 and truncated, not rounded or clamped: 0.5 gives 127 because
		// 127.5 is cut down.
		int r = (int)(red * 255f);
		int g = (int)(green * 255f);
		int b = (int)(blue * 255f);
		return new RgbaColor(r, g, b);
	}

	public RgbaColor CreateColorArgb(int alpha, int red, int green, int blue)
	{
		// Alpha comes first here, unlike the three-component builders.
		return new RgbaColor(alpha, red, green, blue);
	}

	public FontSpec CreateFont(string name, float size, FontStyle style)
	{
		// Every text builder in this class gets its font through this method.
		return new FontSpec(name, size, style);
	}

	public FloatPoint2 CreatePoint(float x, float y)
	{
		return new FloatPoint2(x, y);
	}
}

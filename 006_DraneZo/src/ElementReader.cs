/*
 * Turns paint elements from an XML reader into brush, pen, image and fill objects. ReadBrush
 * stores the reader in a field and picks a reader method by the current element's local name. Each
 * reader method first takes the element's own attributes. Most then loop on AdvanceToEnd, handling
 * known child names and skipping the rest. Colors are parsed by an IStyleResolver and path items
 * by an ElementBuilderBase, and both are created on first use unless injected. Every private
 * method reads through the field, so ReadBrush must run first on each reader.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;

internal sealed class ElementReader : IRecordReader {
	/// <summary>
	/// Parses colors for solid brushes, hatch fore and back colors and color stops. GetBrushFactory
	/// creates an ElementParser2 here when it is null.
	/// </summary>
	private IStyleResolver brushFactory;

	/// <summary>
	/// Builds the path items collected by ReadChildNodes. GetItemFactory creates an ElementBuilder
	/// here when it is null.
	/// </summary>
	private ElementBuilderBase itemFactory;

	/// <summary>
	/// The reader passed to the latest ReadBrush call. All private read methods use it instead of
	/// taking a parameter.
	/// </summary>
	private XmlReaderWrapper reader;

	/// <summary>
	/// Returns null when the reader has no local name or the name is not in the table. Otherwise it
	/// returns the object built by the matching case, so a name mapped to index 4 yields the result
	/// of ReadHatchBrush.
	/// </summary>
	public BrushValue ReadBrush(XmlReaderWrapper reader)
	{
		this.reader = reader;
		string name = reader.GetLocalName();
		if (name == null)
		{
			return null;
		}
		// The name table is static and shared by all instances. It is built once, when first found
		// null, and maps each element name to a case index.
		if (CharMapTables.CharMapTable08 == null)
		{
			Dictionary<string, int> table = new Dictionary<string, int>(6);
			table.Add(StringTable5.Lookup(-845109004), 0);
			table.Add(StringTable5.Lookup(-844396971), 1);
			table.Add(StringTable5.Lookup(-844396954), 2);
			table.Add(StringTable5.Lookup(-844396952), 3);
			table.Add(StringTable5.Lookup(-844396933), 4);
			table.Add(StringTable5.Lookup(-844397044), 5);
			CharMapTables.CharMapTable08 = table;
		}
		int index;
		if (CharMapTables.CharMapTable08.TryGetValue(name, out index))
		{
			// Cases 2 and 3 only create empty objects. They do not read or advance the reader, so
			// the element's content is left for the caller.
			switch (index)
			{
			case 0:
				return ReadImage();
			case 1:
				return ReadPen();
			case 2:
				return CreateDelegatingNode();
			case 3:
				return CreateEvaluator();
			case 4:
				return ReadHatchBrush();
			case 5:
				return ReadSolidBrush();
			}
		}
		return null;
	}

	/// <summary>
	/// Lets the resolver read the color from the current element. No child loop runs here.
	/// </summary>
	private SolidBrush2 ReadSolidBrush()
	{
		SolidBrush2 brush = new SolidBrush2();
		brush.SetColor(GetBrushFactory().ParseRoot(reader));
		return brush;
	}

	private HatchBrush2 ReadHatchBrush()
	{
		HatchBrush2 brush = new HatchBrush2();
		// The hatch style attribute is read before the loop, while the reader is still on the
		// brush element itself.
		brush.SetHatchStyle(ReadHatchStyle());
		// Each pass puts the reader on the next child. The loop ends when AdvanceToEnd reports the
		// closing tag of the given name.
		while (reader.AdvanceToEnd(StringTable5.Lookup(-844397044)))
		{
			string name = reader.GetLocalName();
			// If a color child appears twice, the later one replaces the earlier color. The same
			// holds for the back color below.
			if (name == StringTable5.Lookup(-844397028))
			{
				brush.SetForeColor(GetBrushFactory().ParseRoot(reader));
			}
			else if (name == StringTable5.Lookup(-844397024))
			{
				brush.SetBackColor(GetBrushFactory().ParseRoot(reader));
			}
			else
			{
				// Unknown children are skipped whole, so their descendants are never treated as
				// children of the brush.
				reader.SkipCurrentElement();
			}
		}
		return brush;
	}

	private static EvaluatorBase CreateEvaluator()
	{
		return new EvaluatorBase();
	}

	private static DelegatingNode CreateDelegatingNode()
	{
		return new DelegatingNode();
	}

	private PenData ReadPen()
	{
		// The spread mode and enabled flag come from attributes. A missing enabled attribute gives
		// false.
		PenData pen = new PenData();
		pen.SetSpreadMode(ReadCapStyle());
		pen.SetEnabled(reader.GetBoolAttribute(StringTable5.Lookup(-844397004), false));
		while (reader.AdvanceToEnd(StringTable5.Lookup(-844396971)))
		{
			string name = reader.GetLocalName();
			if (name == StringTable5.Lookup(-844396863))
			{
				// Any ReadColorStops call runs its own nested loop. That loop consumes everything
				// up to the stops element's closing tag, then control returns to this loop.
				pen.SetStops(ReadColorStops());
			}
			else if (name == StringTable5.Lookup(-844666816))
			{
				// The shape-style child and the fill child both call SetGradient. When both
				// appear, the one later in the document wins.
				pen.SetGradient(ReadShapeStyle());
			}
			else if (name == StringTable5.Lookup(-844994159))
			{
				pen.SetGradient(ReadFill());
			}
			else if (name == StringTable5.Lookup(-844396843))
			{
				pen.SetBounds(ReadMargins());
			}
			else
			{
				reader.SkipCurrentElement();
			}
		}
		return pen;
	}

	/// <summary>
	/// The mode attribute is read first. The loop then accepts one child name, read as margins, and
	/// skips every other child.
	/// </summary>
	private FillFactory ReadFill()
	{
		FillFactory fill = new FillFactory();
		fill.SetMode(ReadFillKind());
		while (reader.AdvanceToEnd(StringTable5.Lookup(-844994159)))
		{
			string name = reader.GetLocalName();
			if (name != null && name == StringTable5.Lookup(-844396826))
			{
				fill.SetSettings(ReadMargins());
			}
			else
			{
				reader.SkipCurrentElement();
			}
		}
		return fill;
	}

	/// <summary>
	/// Reads four attributes of the current element and never moves the reader. A missing attribute
	/// gives 0.0, so an element with only one attribute set to 5 has that side 5 and the other
	/// three 0.
	/// </summary>
	private Margins5 ReadMargins()
	{
		Margins5 margins = new Margins5();
		margins.SetBottom(new Dimension(reader.GetDoubleAttribute(StringTable5.Lookup(-844752831), 0.0)));
		margins.SetTop(new Dimension(reader.GetDoubleAttribute(StringTable5.Lookup(-844727583), 0.0)));
		margins.SetLeft(new Dimension(reader.GetDoubleAttribute(StringTable5.Lookup(-844715329), 0.0)));
		margins.SetRight(new Dimension(reader.GetDoubleAttribute(StringTable5.Lookup(-844728657), 0.0)));
		return margins;
	}

	/// <summary>
	/// The attribute is fetched with an empty default, and null is handled as well. Empty, missing
	/// and unrecognized values all fall through to Pad, as does the first listed value.
	/// </summary>
	private FillKind2 ReadFillKind()
	{
		string value = reader.GetAttributeOrDefault(StringTable5.Lookup(-844994159), string.Empty);
		if (value == null)
		{
			return FillKind2.Pad;
		}
		if (value == StringTable5.Lookup(-844726038))
		{
			return FillKind2.Pad;
		}
		if (value == StringTable5.Lookup(-844863555))
		{
			return FillKind2.Reflect;
		}
		if (value == StringTable5.Lookup(-844991376))
		{
			return FillKind2.Repeat;
		}
		return FillKind2.Pad;
	}

	/// <summary>
	/// Builds an angle from one attribute, defaulting to 0.0, and a flag defaulting to false.
	/// Nothing is read past the current element.
	/// </summary>
	private ShapeStyle3 ReadShapeStyle()
	{
		ShapeStyle3 style = new ShapeStyle3();
		style.SetSettings(new Angle(reader.GetDoubleAttribute(StringTable5.Lookup(-844667569), 0.0)));
		style.SetEnabled(reader.GetBoolAttribute(StringTable5.Lookup(-844396811), false));
		return style;
	}

	/// <summary>
	/// Returns the stops in document order. A stops element with no matching children gives an
	/// empty list, not null.
	/// </summary>
	private List<ColorStop> ReadColorStops()
	{
		List<ColorStop> list = new List<ColorStop>();
		while (reader.AdvanceToEnd(StringTable5.Lookup(-844396863)))
		{
			string name = reader.GetLocalName();
			if (name != null && name == StringTable5.Lookup(-844165351))
			{
				list.Add(ReadColorStop());
			}
			else
			{
				reader.SkipCurrentElement();
			}
		}
		return list;
	}

	/// <summary>
	/// The offset attribute and the color both come from the same stop element. A missing offset
	/// gives 0.0.
	/// </summary>
	private ColorStop ReadColorStop()
	{
		ColorStop stop = new ColorStop();
		stop.SetOffset(new Dimension(reader.GetDoubleAttribute(StringTable5.Lookup(-844725024), 0.0)));
		stop.SetColor(GetBrushFactory().ParseRoot(reader));
		return stop;
	}

	/// <summary>
	/// Pens and brush fills share this method. Four values are recognized, and any other value, an
	/// empty one or null gives None.
	/// </summary>
	private CapStyle2 ReadCapStyle()
	{
		string value = reader.GetAttributeOrDefault(StringTable5.Lookup(-845107346), string.Empty);
		if (value == null)
		{
			return CapStyle2.None;
		}
		if (value == StringTable5.Lookup(-844747028))
		{
			return CapStyle2.None;
		}
		if (value == StringTable5.Lookup(-844726322))
		{
			return CapStyle2.Tile;
		}
		if (value == StringTable5.Lookup(-844726311))
		{
			return CapStyle2.FlipX;
		}
		if (value == StringTable5.Lookup(-845107902))
		{
			return CapStyle2.FlipY;
		}
		return CapStyle2.None;
	}

	/// <summary>
	/// The flags attribute is read as an int and cast to uint, so a stored value of -1 becomes
	/// 4294967295. The enabled flag defaults to false.
	/// </summary>
	private ImageRenderer ReadImage()
	{
		ImageRenderer image = new ImageRenderer();
		image.SetFlags((uint)reader.GetIntAttribute(StringTable5.Lookup(-844952982), 0));
		image.SetEnabled(reader.GetBoolAttribute(StringTable5.Lookup(-844397004), false));
		while (reader.AdvanceToEnd(StringTable5.Lookup(-845109004)))
		{
			string name = reader.GetLocalName();
			if (name == StringTable5.Lookup(-845109045))
			{
				// Path data reads its attributes and its own children before returning here.
				image.SetLoader(ReadPathData());
			}
			else if (name == StringTable5.Lookup(-845109040))
			{
				image.SetBounds(ReadMargins());
			}
			else if (name == StringTable5.Lookup(-844991874))
			{
				// The clamped-transform child and the brush-fill child both call SetRenderer. When
				// both appear, the one later in the document wins.
				image.SetRenderer(ReadClampedTransform());
			}
			else if (name == StringTable5.Lookup(-845107718))
			{
				image.SetRenderer(ReadBrushFill());
			}
			else
			{
				reader.SkipCurrentElement();
			}
		}
		return image;
	}

	/// <summary>
	/// Reads attributes only. Both scales default to 1.0 and are wrapped in Dimension, while both
	/// offsets default to 0.0 and stay plain doubles. With no attributes this gives scale 1 by 1 at
	/// offset 0,0.
	/// </summary>
	private BrushFill ReadBrushFill()
	{
		BrushFill fill = new BrushFill();
		fill.SetAnchor(ReadAlignment());
		fill.SetTileMode(ReadCapStyle());
		fill.SetScaleX(new Dimension(reader.GetDoubleAttribute(StringTable5.Lookup(-844993839), 1.0)));
		fill.SetScaleY(new Dimension(reader.GetDoubleAttribute(StringTable5.Lookup(-844993832), 1.0)));
		fill.SetOffsetX(reader.GetDoubleAttribute(StringTable5.Lookup(-844918916), 0.0));
		fill.SetOffsetY(reader.GetDoubleAttribute(StringTable5.Lookup(-844660527), 0.0));
		return fill;
	}

	/// <summary>
	/// Nine names map to the nine anchor positions through a second shared table, built once. A
	/// missing, null or unknown value gives TopLeft.
	/// </summary>
	private Alignment5 ReadAlignment()
	{
		string value = reader.GetAttributeOrDefault(StringTable5.Lookup(-845107367), string.Empty);
		if (value == null)
		{
			return Alignment5.TopLeft;
		}
		if (CharMapTables.CharMapTable09 == null)
		{
			Dictionary<string, int> table = new Dictionary<string, int>(9);
			table.Add(StringTable5.Lookup(-844683979), 0);
			table.Add(StringTable5.Lookup(-844727583), 1);
			table.Add(StringTable5.Lookup(-844717863), 2);
			table.Add(StringTable5.Lookup(-844715329), 3);
			table.Add(StringTable5.Lookup(-845108043), 4);
			table.Add(StringTable5.Lookup(-844728657), 5);
			table.Add(StringTable5.Lookup(-845108037), 6);
			table.Add(StringTable5.Lookup(-844752831), 7);
			table.Add(StringTable5.Lookup(-844736253), 8);
			CharMapTables.CharMapTable09 = table;
		}
		int index;
		if (CharMapTables.CharMapTable09.TryGetValue(value, out index))
		{
			switch (index)
			{
			case 0:
				return Alignment5.TopLeft;
			case 1:
				return Alignment5.Top;
			case 2:
				return Alignment5.TopRight;
			case 3:
				return Alignment5.Left;
			case 4:
				return Alignment5.Center;
			case 5:
				return Alignment5.Right;
			case 6:
				return Alignment5.BottomLeft;
			case 7:
				return Alignment5.Bottom;
			case 8:
				return Alignment5.BottomRight;
			}
		}
		return Alignment5.TopLeft;
	}

	/// <summary>
	/// Only one child name is read, as margins, and it is passed to SetTransform. Every other child
	/// is skipped.
	/// </summary>
	private ClampedTransformPaint ReadClampedTransform()
	{
		ClampedTransformPaint paint = new ClampedTransformPaint();
		while (reader.AdvanceToEnd(StringTable5.Lookup(-844991874)))
		{
			string name = reader.GetLocalName();
			if (name != null && name == StringTable5.Lookup(-844994079))
			{
				paint.SetTransform(ReadMargins());
			}
			else
			{
				reader.SkipCurrentElement();
			}
		}
		return paint;
	}

	/// <summary>
	/// The point type, source and target attributes are read before ReadChildNodes moves the reader
	/// past the element's start. Missing source or target gives an empty string.
	/// </summary>
	private PathData3 ReadPathData()
	{
		PathData3 path = new PathData3();
		path.SetPointType(ReadPointType());
		path.SetSource(reader.GetAttributeOrDefault(StringTable5.Lookup(-845019612), string.Empty));
		path.SetTarget(reader.GetAttributeOrDefault(StringTable5.Lookup(-844716087), string.Empty));
		path.SetItems(ReadChildNodes());
		return path;
	}

	/// <summary>
	/// The parent's name is captured before the loop, because afterwards the reader sits on child
	/// elements. The loop ends at the closing tag of whichever element called it.
	/// </summary>
	private List<ElementNode2> ReadChildNodes()
	{
		List<ElementNode2> list = new List<ElementNode2>();
		string parentName = reader.GetLocalName();
		while (reader.AdvanceToEnd(parentName))
		{
			string name = reader.GetLocalName();
			if (name != null && (name == StringTable5.Lookup(-844397243) || name == StringTable5.Lookup(-844397225) || name == StringTable5.Lookup(-844397209) || name == StringTable5.Lookup(-844397468)))
			{
				// Each of the four accepted names is handed to the item factory with the reader
				// positioned on that child.
				list.Add(GetItemFactory().Build(reader));
			}
			else
			{
				reader.SkipCurrentElement();
			}
		}
		return list;
	}

	/// <summary>
	/// Five values are recognized, and anything else gives Default. One value is matched against
	/// the same string key that ReadCapStyle compares for None.
	/// </summary>
	private PointType2 ReadPointType()
	{
		string value = reader.GetAttributeOrDefault(StringTable5.Lookup(-845107335), string.Empty);
		if (value == null)
		{
			return PointType2.Default;
		}
		if (value == StringTable5.Lookup(-844906573))
		{
			return PointType2.Default;
		}
		if (value == StringTable5.Lookup(-844998182))
		{
			return PointType2.Fill;
		}
		if (value == StringTable5.Lookup(-844726744))
		{
			return PointType2.Uniform;
		}
		if (value == StringTable5.Lookup(-845107907))
		{
			return PointType2.UniformToFill;
		}
		if (value == StringTable5.Lookup(-844747028))
		{
			return PointType2.None;
		}
		return PointType2.Default;
	}

	/// <summary>
	/// Unknown, empty or null values give Horizontal, the same result as the value at index 12.
	/// </summary>
	private HatchStyle ReadHatchStyle()
	{
		string value = reader.GetAttributeOrDefault(StringTable5.Lookup(-845107392), string.Empty);
		if (value == null)
		{
			return HatchStyle.Horizontal;
		}
		if (CharMapTables.CharMapTable10 == null)
		{
			// The table holds 54 names mapped to indices 0 to 53. It is built once and shared.
			Dictionary<string, int> table = new Dictionary<string, int>(54);
			table.Add(StringTable5.Lookup(-845098557), 0);
			table.Add(StringTable5.Lookup(-845098552), 1);
			table.Add(StringTable5.Lookup(-845098508), 2);
			table.Add(StringTable5.Lookup(-845098504), 3);
			table.Add(StringTable5.Lookup(-845098612), 4);
			table.Add(StringTable5.Lookup(-845098584), 5);
			table.Add(StringTable5.Lookup(-845098432), 6);
			table.Add(StringTable5.Lookup(-845098408), 7);
			table.Add(StringTable5.Lookup(-845098492), 8);
			table.Add(StringTable5.Lookup(-845098488), 9);
			table.Add(StringTable5.Lookup(-845098468), 10);
			table.Add(StringTable5.Lookup(-845098440), 11);
			table.Add(StringTable5.Lookup(-844396808), 12);
			table.Add(StringTable5.Lookup(-844730273), 13);
			table.Add(StringTable5.Lookup(-844396915), 14);
			table.Add(StringTable5.Lookup(-844396912), 15);
			table.Add(StringTable5.Lookup(-844396893), 16);
			table.Add(StringTable5.Lookup(-844396874), 17);
			table.Add(StringTable5.Lookup(-844396871), 18);
			table.Add(StringTable5.Lookup(-844396725), 19);
			table.Add(StringTable5.Lookup(-844396707), 20);
			table.Add(StringTable5.Lookup(-844396690), 21);
			table.Add(StringTable5.Lookup(-844988226), 22);
			table.Add(StringTable5.Lookup(-844396673), 23);
			table.Add(StringTable5.Lookup(-844396798), 24);
			table.Add(StringTable5.Lookup(-844396779), 25);
			table.Add(StringTable5.Lookup(-844396762), 26);
			table.Add(StringTable5.Lookup(-844396745), 27);
			table.Add(StringTable5.Lookup(-844396744), 28);
			table.Add(StringTable5.Lookup(-844396599), 29);
			table.Add(StringTable5.Lookup(-844396582), 30);
			table.Add(StringTable5.Lookup(-844396565), 31);
			table.Add(StringTable5.Lookup(-844396550), 32);
			table.Add(StringTable5.Lookup(-845098826), 33);
			table.Add(StringTable5.Lookup(-844396663), 34);
			table.Add(StringTable5.Lookup(-844396645), 35);
			table.Add(StringTable5.Lookup(-844396627), 36);
			table.Add(StringTable5.Lookup(-844396624), 37);
			table.Add(StringTable5.Lookup(-844398525), 38);
			table.Add(StringTable5.Lookup(-844398507), 39);
			table.Add(StringTable5.Lookup(-844398492), 40);
			table.Add(StringTable5.Lookup(-844398477), 41);
			table.Add(StringTable5.Lookup(-844398589), 42);
			table.Add(StringTable5.Lookup(-844398573), 43);
			table.Add(StringTable5.Lookup(-844398557), 44);
			table.Add(StringTable5.Lookup(-844398540), 45);
			table.Add(StringTable5.Lookup(-844398394), 46);
			table.Add(StringTable5.Lookup(-844398390), 47);
			table.Add(StringTable5.Lookup(-844398371), 48);
			table.Add(StringTable5.Lookup(-844398367), 49);
			table.Add(StringTable5.Lookup(-844398347), 50);
			table.Add(StringTable5.Lookup(-845105655), 51);
			table.Add(StringTable5.Lookup(-844398457), 52);
			table.Add(StringTable5.Lookup(-845104651), 53);
			CharMapTables.CharMapTable10 = table;
		}
		int index;
		if (CharMapTables.CharMapTable10.TryGetValue(value, out index))
		{
			switch (index)
			{
			case 0:
				return HatchStyle.Percent05;
			case 1:
				return HatchStyle.Percent10;
			case 2:
				return HatchStyle.Percent20;
			case 3:
				return HatchStyle.Percent25;
			case 4:
				return HatchStyle.Percent30;
			case 5:
				return HatchStyle.Percent40;
			case 6:
				return HatchStyle.Percent50;
			case 7:
				return HatchStyle.Percent60;
			case 8:
				return HatchStyle.Percent70;
			case 9:
				return HatchStyle.Percent75;
			case 10:
				return HatchStyle.Percent80;
			case 11:
				return HatchStyle.Percent90;
			case 12:
				return HatchStyle.Horizontal;
			case 13:
				return HatchStyle.Vertical;
			case 14:
				return HatchStyle.LightHorizontal;
			case 15:
				return HatchStyle.LightVertical;
			case 16:
				return HatchStyle.DarkHorizontal;
			case 17:
				return HatchStyle.DarkVertical;
			case 18:
				return HatchStyle.NarrowHorizontal;
			case 19:
				return HatchStyle.NarrowVertical;
			case 20:
				return HatchStyle.DashedHorizontal;
			case 21:
				return HatchStyle.DashedVertical;
			case 22:
				// Both index 22 and index 37 return Cross.
				return HatchStyle.Cross;
			case 23:
				return HatchStyle.BackwardDiagonal;
			case 24:
				return HatchStyle.ForwardDiagonal;
			case 25:
				return HatchStyle.LightDownwardDiagonal;
			case 26:
				return HatchStyle.LightUpwardDiagonal;
			case 27:
				return HatchStyle.DarkDownwardDiagonal;
			case 28:
				return HatchStyle.DarkUpwardDiagonal;
			case 29:
				return HatchStyle.WideDownwardDiagonal;
			case 30:
				return HatchStyle.WideUpwardDiagonal;
			case 31:
				return HatchStyle.DashedDownwardDiagonal;
			case 32:
				return HatchStyle.DashedUpwardDiagonal;
			case 33:
				return HatchStyle.DiagonalCross;
			case 34:
				return HatchStyle.SmallCheckerBoard;
			case 35:
				return HatchStyle.LargeCheckerBoard;
			case 36:
				return HatchStyle.SmallGrid;
			case 37:
				return HatchStyle.Cross;
			case 38:
				return HatchStyle.DottedGrid;
			case 39:
				return HatchStyle.SmallConfetti;
			case 40:
				return HatchStyle.LargeConfetti;
			case 41:
				return HatchStyle.HorizontalBrick;
			case 42:
				return HatchStyle.DiagonalBrick;
			case 43:
				return HatchStyle.SolidDiamond;
			case 44:
				return HatchStyle.OutlinedDiamond;
			case 45:
				return HatchStyle.DottedDiamond;
			case 46:
				return HatchStyle.Plaid;
			case 47:
				return HatchStyle.Sphere;
			case 48:
				return HatchStyle.Weave;
			case 49:
				return HatchStyle.Divot;
			case 50:
				return HatchStyle.Shingle;
			case 51:
				return HatchStyle.Wave;
			case 52:
				return HatchStyle.Trellis;
			case 53:
				return HatchStyle.ZigZag;
			}
		}
		return HatchStyle.Horizontal;
	}

	/// <summary>
	/// Creates the default resolver only when none is set. Later calls return the same instance.
	/// </summary>
	public IStyleResolver GetBrushFactory()
	{
		if (brushFactory == null)
		{
			brushFactory = new ElementParser2();
		}
		return brushFactory;
	}

	/// <summary>
	/// Setting null makes the next GetBrushFactory call create a fresh ElementParser2.
	/// </summary>
	public void SetBrushFactory(IStyleResolver factory)
	{
		brushFactory = factory;
	}

	/// <summary>
	/// Creates the default builder only when none is set. Later calls return the same instance.
	/// </summary>
	internal ElementBuilderBase GetItemFactory()
	{
		if (itemFactory == null)
		{
			itemFactory = new ElementBuilder();
		}
		return itemFactory;
	}

	/// <summary>
	/// Setting null makes the next GetItemFactory call create a fresh ElementBuilder.
	/// </summary>
	internal void SetItemFactory(ElementBuilderBase factory)
	{
		itemFactory = factory;
	}
}

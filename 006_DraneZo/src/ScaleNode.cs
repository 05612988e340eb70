/*
 * Represents a node with id, kind, level, position, indent, an integer segment path and a Style
 * bag. It adds comparisons that decide whether nodes are equivalent, duplicates, children,
 * adjacent, or whether one follows another. Every node starts from Reset's defaults, and Create
 * then overrides selected fields. The numeric ids in the Set, Get and InvokeMethod switches route
 * name-based access to fields and comparison methods. Any id they do not list is passed on to the
 * base accessor.
 */
using System;

internal sealed class ScaleNode : MemberAccessor
{
	public static double MaxGap;

	public static double PositionTolerance;

	public int Id;

	public double Indent;

	public double Position;

	public bool IsNested;

	public bool IsVisible;

	public bool IsEnabled;

	public int Index;

	public string Text;

	public object Style;

	public int Order;

	public DescriptionBase Kind;

	public string Marker;

	public string Label;

	/// <summary>
	/// The integer path that ToPathString joins and that IsPrefixOf and GetLastSegment read.
	/// </summary>
	public ElementList3<int> Segments;

	public ScaleNode Parent;

	public int Level;

	static ScaleNode()
	{
		MaxGap = 5.0;
		PositionTolerance = 1.0;
	}

	public ScaleNode()
	{
		// Because the constructor calls Reset, every node, including one made by Create, starts
		// from the same defaults.
		Reset(this);
	}

	protected static void Reset(ScaleNode node)
	{
		node.Indent = 0.0;
		node.Position = 0.0;
		node.Id = 0;
		node.Kind = DescriptionBase.azhq;
		node.Marker = StringTable5.Lookup(-844757322);
		node.Label = string.Empty;
		// Level starts at 1, and Index and Order start at -1, not zero. Marker starts as the same
		// looked-up string that ToPathString uses between segments.
		node.Level = 1;
		node.IsNested = false;
		// Each node gets its own list, so adding segments to one node never affects another.
		node.Segments = new ElementList3<int>();
		node.IsVisible = true;
		node.Parent = null;
		node.IsEnabled = true;
		node.Index = -1;
		node.Text = null;
		// Style starts as a DataBuffer pairing four int keys with four values and two int keys
		// with two doubles. IsEquivalentTo reads keys 1247572323, 1280549057 and 69051697 from it.
		node.Style = new DataBuffer(new int[4]
		{
			706732572,
			741163617,
			1247572323,
			1266519994
		}, new object[4]
		{
			false,
			false,
			ColorSpec.CreateTransparent(),
			null
		}, new int[2]
		{
			69051697,
			1280549057
		}, new double[2]
		{
			0.0,
			SegmentNode.apeo
		});
		node.Order = -1;
	}

	public static ScaleNode Create(int id, int level, DescriptionBase kind, string styleValue, double indent, double position, string text)
	{
		ScaleNode node = new ScaleNode();
		node.Id = id;
		node.Kind = kind;
		node.Level = level;
		if (styleValue != null)
		{
			// A non-null styleValue is written into Style under key 1266519994, whose default
			// value in Reset is null.
			ValueConverter2.cpzx(ValueConverter2.cpze(node.Style, StringTable5.Lookup(-844868247), 1266519994, styleValue));
		}
		// -1.0 keeps the default Indent of 0.0. Any other value, such as 2.5, replaces it.
		if (indent != -1.0)
		{
			node.Indent = indent;
		}
		if (text != null)
		{
			node.Text = text;
		}
		// Position has no sentinel value and is always assigned.
		node.Position = position;
		return node;
	}

	public string ToPathString()
	{
		string text = string.Empty;
		int index = 0;
		ElementList3<int> segments = Segments;
		while (index < segments.eviz)
		{
			int segment = segments[index];
			index++;
			// The separator goes in only after the first piece, so segments [1,2,3] give the three
			// numbers joined by two separators. An empty list gives an empty string.
			if (text != string.Empty)
			{
				text = ValueConverter2.cqab(text, StringTable5.Lookup(-844757322));
			}
			text = ValueConverter2.cqab(text, ValueConverter2.cpzx(segment));
		}
		return text;
	}

	public bool IsEquivalentTo(ScaleNode other)
	{
		// Nodes are equivalent when id, kind, level and the three Style entries match. Position,
		// indent, text and segments are not compared.
		if (Id == other.Id && Kind == other.Kind && ((ColorSpec)ValueConverter2.cpzc(Style, StringTable5.Lookup(-844749415), 1247572323, true)).__n92fbbe24f3cac05c50f0b331() == ((ColorSpec)ValueConverter2.cpzc(other.Style, StringTable5.Lookup(-844749415), 1247572323, true)).__n92fbbe24f3cac05c50f0b331() && Equality.clke(ValueConverter2.cpzd(Style, StringTable5.Lookup(-844729154), 1280549057, true)) == Equality.clke(ValueConverter2.cpzd(other.Style, StringTable5.Lookup(-844729154), 1280549057, true)) && (int)ValueConverter2.cpzd(Style, StringTable5.Lookup(-844747323), 69051697, true) == (int)ValueConverter2.cpzd(other.Style, StringTable5.Lookup(-844747323), 69051697, true) && Level == other.Level)
		{
			return true;
		}
		return false;
	}

	public bool IsPrefixOf(ScaleNode other)
	{
		int index = 0;
		ElementList3<int> segments = Segments;
		// Checks each of this node's segments against the same index in other, so other should
		// have at least as many segments. An empty path is a prefix of anything.
		while (index < segments.eviz)
		{
			int segment = segments[index];
			int position = index++;
			if (segment != other.Segments[position])
			{
				return false;
			}
		}
		return true;
	}

	public int GetLastSegment()
	{
		if (Segments.eviz == 0)
		{
			// An empty path returns -1. IsChildOf then treats a node whose last segment is 0 as a
			// child of an empty-path node.
			return -1;
		}
		return Segments[Segments.eviz - 1];
	}

	public bool FollowsPrevious(ScaleNode other)
	{
		Tolerance<int> right;
		// A nested other must be exactly one segment longer and share this path as its prefix. Its
		// extra final segment is then tested with cpzi against the value parsed from this node's
		// Label.
		if (other.IsNested)
		{
			if (Segments.eviz == other.Segments.eviz - 1 && IsPrefixOf(other))
			{
				object last = other.Segments[Segments.eviz];
				right = ObjectFormatter.ggpw(Label);
				if (ValueConverter2.cpzi(last, right.ctdt()))
				{
					return true;
				}
			}
		}
		else if (other.Position - Position > 5.0)
		{
			return true;
		}
		return false;
	}

	public bool IsChildOf(ScaleNode other)
	{
		// Only the last segments are compared. For example, last segment 4 against another node's
		// 3 gives true, whatever the earlier segments are.
		return GetLastSegment() == other.GetLastSegment() + 1;
	}

	public bool IsDuplicateOf(ScaleNode other)
	{
		// Head nodes count as duplicates only when both id and Marker match. Other kinds compare
		// positions with AreApproximatelyEqual using a tolerance of 1.0.
		if (other.Kind == DescriptionBase.Head)
		{
			if (other.Id == Id)
			{
				return other.Marker == Marker;
			}
			return false;
		}
		return DoubleComparer.AreApproximatelyEqual(other.Position, Position, new Tolerance<double>(1.0, true));
	}

	public bool IsAdjacentTo(ScaleNode other)
	{
		// Two Heads are adjacent when other's parsed label passes cpzi against this label's ctdp
		// minus 1 and both path strings are equal. Mixed kinds always give false.
		if (Kind == DescriptionBase.Head && other.Kind == DescriptionBase.Head)
		{
			Tolerance<int> left = ObjectFormatter.ggpw(other.Label);
			if (ValueConverter2.cpzi(left.ctdt(), ObjectFormatter.ggpw(Label).ctdp - 1) && other.ToPathString() == ToPathString())
			{
				return true;
			}
		}
		if (Kind == DescriptionBase.Tail && other.Kind == DescriptionBase.Tail)
		{
			// Two Tails are adjacent when other's evjh value is exactly one less than this node's,
			// for example 2 against 3.
			return TextScriptClassifier.LiteralTable.evjh(other.Label, default(Tolerance<int>)) == TextScriptClassifier.LiteralTable.evjh(Label, default(Tolerance<int>)) - 1;
		}
		return false;
	}

	/// <summary>
	/// A numeric fast path: integer fields truncate, so 2.9 becomes 2, and the incoming value is
	/// returned unchanged. Setting Style here replaces the DataBuffer with the number itself.
	/// </summary>
	public override double SetNumberField(string name, int id, double value, bool flag)
	{
		switch (id)
		{
		case 166398527:
			Index = (int)value;
			return value;
		case 354434192:
			Indent = value;
			return value;
		case 93357412:
			Id = (int)value;
			return value;
		default:
		{
			if (389604418 == id)
			{
				Level = (int)value;
				return value;
			}
			if (1175518872 == id)
			{
				Order = (int)value;
				return value;
			}
			if (1054741796 == id)
			{
				Style = value;
				return value;
			}
			if (847852583 == id)
			{
				Position = value;
				return value;
			}
			return base.SetNumberField(name, id, value, flag);
		}
		}
	}

	/// <summary>
	/// Converts each value through ValueConverter2. Kind and Parent use a direct cast, so a value
	/// of the wrong type throws InvalidCastException.
	/// </summary>
	public override object SetField(string name, int id, object value, bool flag)
	{
		switch (id)
		{
		case 166398527:
			Index = ValueConverter2.cpzl(value);
			return value;
		case 354434192:
			Indent = (double)ValueConverter2.cpzk(value);
			return value;
		case 93357412:
			Id = ValueConverter2.cpzl(value);
			return value;
		case 389604418:
			Level = ValueConverter2.cpzl(value);
			return value;
		case 747076287:
			Marker = ValueConverter2.cpzx(value);
			return value;
		case 841155415:
			Kind = (DescriptionBase)value;
			return value;
		case 804820640:
			Text = ValueConverter2.cpzx(value);
			return value;
		case 847852583:
			Position = (double)ValueConverter2.cpzk(value);
			return value;
		case 1175518872:
			Order = ValueConverter2.cpzl(value);
			return value;
		case 1054741796:
			Style = value;
			return value;
		case 1535301501:
			Parent = (ScaleNode)value;
			return value;
		case 1100297687:
			IsEnabled = ValueConverter2.cqac(value);
			return value;
		case 1786004422:
			IsVisible = ValueConverter2.cqac(value);
			return value;
		case 1898751510:
			IsNested = ValueConverter2.cqac(value);
			return value;
		case 2127282009:
			// Segments arrives as an IAttributeMap2 and is unwrapped into an integer list.
			Segments = (ElementList3<int>)ElementList3<object>.Unwrap<int>((IAttributeMap2)value);
			return value;
		case 1155919697:
			Label = ValueConverter2.cpzx(value);
			return value;
		default:
			return base.SetField(name, id, value, flag);
		}
	}

	public override object GetField(string name, int id, bool option1, bool option2, bool option3)
	{
		switch (id)
		{
		// The first eight ids are the same ones InvokeMethod handles. For each, this returns a
		// PropertyAccessor carrying this node and that id instead of a field value.
		case 404804996:
			return new PropertyAccessor(this, StringTable5.Lookup(-843727046), 404804996);
		case 835230324:
			return new PropertyAccessor(this, StringTable5.Lookup(-843726968), 835230324);
		case 1072885311:
			return new PropertyAccessor(this, StringTable5.Lookup(-843822934), 1072885311);
		case 1255001304:
			return new PropertyAccessor(this, StringTable5.Lookup(-843727063), 1255001304);
		case 2070922530:
			return new PropertyAccessor(this, StringTable5.Lookup(-843726889), 2070922530);
		case 1201175275:
			return new PropertyAccessor(this, StringTable5.Lookup(-843726878), 1201175275);
		case 1478478158:
			return new PropertyAccessor(this, StringTable5.Lookup(-843726863), 1478478158);
		case 1253221841:
			return new PropertyAccessor(this, StringTable5.Lookup(-843726929), 1253221841);
		case 166398527:
			return Index;
		case 354434192:
			return Indent;
		case 93357412:
			return Id;
		case 389604418:
			return Level;
		case 747076287:
			return Marker;
		case 841155415:
			return Kind;
		case 1054741796:
			return Style;
		case 804820640:
			return Text;
		case 1175518872:
			return Order;
		case 847852583:
			return Position;
		case 1535301501:
			return Parent;
		case 1100297687:
			return IsEnabled;
		case 1786004422:
			return IsVisible;
		case 1898751510:
			return IsNested;
		case 2127282009:
			return Segments;
		case 1155919697:
			return Label;
		default:
			return base.GetField(name, id, option1, option2, option3);
		}
	}

	public override double GetNumberField(string name, int id, bool option1, bool option2)
	{
		switch (id)
		{
		case 93357412:
			return Id;
		case 166398527:
			return Index;
		case 354434192:
			return Indent;
		case 389604418:
			return Level;
		case 1175518872:
			return Order;
		case 1054741796:
			// Style is converted to a number through cpzk, so it can be read even while it holds a
			// DataBuffer.
			return (double)ValueConverter2.cpzk(Style);
		case 847852583:
			return Position;
		default:
			return base.GetNumberField(name, id, option1, option2);
		}
	}

	public override object InvokeMethod(string name, int id, object[] arguments)
	{
		// Each id calls one comparison method, casting arguments[0] to ScaleNode. GetLastSegment
		// and ToPathString ignore the arguments.
		switch (id)
		{
		case 404804996:
			return IsDuplicateOf((ScaleNode)arguments[0]);
		case 1201175275:
			return FollowsPrevious((ScaleNode)arguments[0]);
		case 835230324:
			return IsPrefixOf((ScaleNode)arguments[0]);
		case 1255001304:
			return IsAdjacentTo((ScaleNode)arguments[0]);
		case 2070922530:
			return IsChildOf((ScaleNode)arguments[0]);
		case 1072885311:
			return IsEquivalentTo((ScaleNode)arguments[0]);
		case 1478478158:
			return GetLastSegment();
		case 1253221841:
			return ToPathString();
		default:
			return base.InvokeMethod(name, id, arguments);
		}
	}

	public override void ListProperties(ElementList3<string> names)
	{
		// Adds sixteen looked-up names, then the base class's names after them.
		names.Add(StringTable5.Lookup(-844463349));
		names.Add(StringTable5.Lookup(-843728826));
		names.Add(StringTable5.Lookup(-843728811));
		names.Add(StringTable5.Lookup(-844737448));
		names.Add(StringTable5.Lookup(-843728798));
		names.Add(StringTable5.Lookup(-844457568));
		names.Add(StringTable5.Lookup(-843728769));
		names.Add(StringTable5.Lookup(-843728882));
		names.Add(StringTable5.Lookup(-843728866));
		names.Add(StringTable5.Lookup(-843728841));
		names.Add(StringTable5.Lookup(-843728702));
		names.Add(StringTable5.Lookup(-843731705));
		names.Add(StringTable5.Lookup(-843728686));
		names.Add(StringTable5.Lookup(-844174610));
		names.Add(StringTable5.Lookup(-843728659));
		names.Add(StringTable5.Lookup(-844764667));
		base.ListProperties(names);
	}
}

/// <summary>
/// Collects drawing output into a chain of items anchored at an origin X, Y, and stamps a running
/// index from ItemCount onto each item or segment it adds. GetOrCreateItems must build the chain
/// before AddItem, AddSegment, DrawText, CloseItems or ToPathString run, because they use Items
/// without a null check. The override methods form a dispatch table keyed by integer ids. The same
/// id always means the same field or method across the numeric and object setters, the getters and
/// Invoke, and unknown ids fall through to the base class.
/// </summary>
internal sealed class ContentPainter2 : DynamicMemberBase, IGraphicsCanvas2
{
	public double X;

	public double Y;

	public object Data;

	public DynamicBridgeState Style;

	/// <summary>
	/// Next index to stamp. It starts at 0 and rises after each AddItem and each accepted
	/// AddSegment, so the first item added gets level 0.
	/// </summary>
	public int ItemCount;

	/// <summary>
	/// Head of the item chain. It stays null until GetOrCreateItems runs or the object setter
	/// assigns it.
	/// </summary>
	public ChainNode Items;

	/// <summary>
	/// Only AddItem and the object setter update this field. Segments and glyphs never become the
	/// last item.
	/// </summary>
	public LayoutNode13 LastItem;

	public ContentPainter2(OptionalValue<double> x, OptionalValue<double> y)
	{
		Initialize(this, x, y);
	}

	/// <summary>
	/// Resets the index and the last item and copies both coordinates. Items, Style and Data are
	/// left untouched.
	/// </summary>
	protected static void Initialize(ContentPainter2 painter, OptionalValue<double> x, OptionalValue<double> y)
	{
		painter.LastItem = null;
		painter.X = x.dhul;
		painter.Y = y.dhul;
		painter.ItemCount = 0;
	}

	/// <summary>
	/// Routes the setter's state through AddItem, so it gets an index and becomes LastItem.
	/// </summary>
	public void Fill(IPropertySetter setter)
	{
		AddItem(setter.GetState());
	}

	public DynamicBridgeState GetStyle()
	{
		return Style;
	}

	public ChainNode GetItems()
	{
		return Items;
	}

	public ContentPainter2 GetTransform()
	{
		return this;
	}

	public LayoutNode13 GetLastItem()
	{
		return LastItem;
	}

	public void Stroke(gxf segment)
	{
		AddSegment(segment.Self());
	}

	/// <summary>
	/// The first call creates the head node with no successor and returns it. Later calls append
	/// and return whatever AppendNode yields. Neither path changes ItemCount.
	/// </summary>
	public ChainNode GetOrCreateItems(LayoutNode13 item)
	{
		if (Items == null)
		{
			Items = new ChainNode(item, null);
			return Items;
		}
		return Items.AppendNode(item);
	}

	public void CloseItems()
	{
		Items.ReleaseTail();
	}

	/// <summary>
	/// Level is set before Dispatch so the chain already sees the index. For example, with
	/// ItemCount 3 the item gets level 3 and the count becomes 4.
	/// </summary>
	public void AddItem(LayoutNode13 item)
	{
		item.Level = ItemCount;
		LastItem = item;
		Items.Dispatch(item);
		ItemCount++;
	}

	/// <summary>
	/// Segments 1.0 high or less are dropped and use no index. A 0.5-high segment is skipped, while
	/// a 2.0-high one takes the current count.
	/// </summary>
	public void AddSegment(TextToken segment)
	{
		if (segment.Height() > 1.0)
		{
			segment.dmpa = ItemCount;
			Items.Dispatch(segment);
			ItemCount++;
		}
	}

	/// <summary>
	/// Orders each pair of bounds whatever the signs of width and height: dmos and XMin get the
	/// larger value, dmot and dmor the smaller, and ScaleX and ScaleY keep the signed sizes. For
	/// example, y 10 with height -4 gives dmot 6 and dmos 10. The glyph is attached without an
	/// index.
	/// </summary>
	public void DrawText(ByteBuffer font, double x, double y, string text, double width, double height)
	{
		Glyph2 glyph = new Glyph2(font, text, false, null);
		if (height >= 0.0)
		{
			glyph.dmos = y + height;
			glyph.dmot = y;
		}
		else
		{
			glyph.dmot = y + height;
			glyph.dmos = y;
		}
		if (width >= 0.0)
		{
			glyph.XMin = x + width;
			glyph.dmor = x;
		}
		else
		{
			glyph.dmor = x + width;
			glyph.XMin = x;
		}
		glyph.ScaleX = width;
		glyph.ScaleY = height;
		Items.Attach(glyph);
	}

	/// <summary>
	/// Joins fixed decoded fragments around X, Y and the chain's text, in that order.
	/// </summary>
	public string ToPathString()
	{
		string text = string.Empty;
		string s = StringDecoder2.GetString(1579424888);
		string text2 = StringOps.ahhf(StringOps.ahhf(s, TextUtilities.DoubleToText(X)), StringDecoder2.GetString(1579424775));
		string text3 = StringOps.ahhf(text, StringOps.ahhf(StringOps.ahhf(text2, TextUtilities.DoubleToText(Y)), StringDecoder2.GetString(1579424790)));
		return StringOps.ahhf(StringOps.ahhf(text3, Items.BuildText()), StringDecoder2.GetString(1579424830));
	}

	/// <summary>
	/// Numeric setter. ItemCount is truncated by the cast, so 3.7 becomes 3, and Data stores the
	/// boxed double.
	/// </summary>
	public override double GetDoubleWithFlag(string name, int id, double value, bool flag)
	{
		switch (id)
		{
		case 1327123599:
			ItemCount = (int)value;
			return value;
		case 773907251:
			Data = value;
			return value;
		case 920681479:
			Y = value;
			return value;
		case 1569727974:
			X = value;
			return value;
		default:
			return base.GetDoubleWithFlag(name, id, value, flag);
		}
	}

	/// <summary>
	/// Reference-typed ids use direct casts, which throw on a wrong type. Numeric ids go through
	/// the StringOps converters.
	/// </summary>
	public override object __nded4f19be9a3bc56d01cb514(string name, int id, object value, bool flag)
	{
		switch (id)
		{
		case 1570438939:
			LastItem = (LayoutNode13)value;
			return value;
		case 943871192:
			Items = (ChainNode)value;
			return value;
		case 1327123599:
			ItemCount = StringOps.ahgp(value);
			return value;
		case 1679795645:
			Style = (DynamicBridgeState)value;
			return value;
		case 773907251:
			Data = value;
			return value;
		case 920681479:
			Y = (double)StringOps.ahgo(value);
			return value;
		case 1569727974:
			X = (double)StringOps.ahgo(value);
			return value;
		default:
			return base.__nded4f19be9a3bc56d01cb514(name, id, value, flag);
		}
	}

	/// <summary>
	/// Field ids return values. Method ids return a binding that carries this object, a decoded
	/// name and the same id, and each such id has a matching case in Invoke.
	/// </summary>
	public override object GetFlags(string name, int id, bool flag1, bool flag2, bool flag3)
	{
		switch (id)
		{
		case 23944:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579424959), 23944);
		case 59687377:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579424941), 59687377);
		case 110045286:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1580454064), 110045286);
		case 337445660:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579422093), 337445660);
		case 773907251:
			return Data;
		case 881044603:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579424908), 881044603);
		case 918963578:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579421913), 918963578);
		case 920681479:
			return Y;
		case 943871192:
			return Items;
		case 989229556:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579425621), 989229556);
		case 1103375619:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579424994), 1103375619);
		case 1327123599:
			return ItemCount;
		case 1566456001:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579425610), 1566456001);
		case 1569727974:
			return X;
		case 1570438939:
			return LastItem;
		case 1679795645:
			return Style;
		case 1756383582:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579424969), 1756383582);
		case 1826015480:
			return GetItems();
		case 1904628376:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579424983), 1904628376);
		case 1968883651:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579425637), 1968883651);
		case 2001540509:
			return GetStyle();
		default:
			return base.GetFlags(name, id, flag1, flag2, flag3);
		}
	}

	public override double GetNumberWithFlags(string name, int id, bool flag1, bool flag2)
	{
		switch (id)
		{
		case 773907251:
			return (double)StringOps.ahgo(Data);
		case 920681479:
			return Y;
		case 1327123599:
			return ItemCount;
		case 1569727974:
			return X;
		default:
			return base.GetNumberWithFlags(name, id, flag1, flag2);
		}
	}

	/// <summary>
	/// Arguments are positional. For DrawText the order is font, x, y, text, width, height. Void
	/// methods return null.
	/// </summary>
	public override object Invoke(string name, int id, object[] args)
	{
		switch (id)
		{
		case 23944:
			return GetTransform();
		case 59687377:
			return GetLastItem();
		case 110045286:
			AddItem((LayoutNode13)args[0]);
			return null;
		case 337445660:
			return ToPathString();
		case 881044603:
			Stroke((gxf)args[0]);
			return null;
		case 918963578:
			DrawText((ByteBuffer)args[0], (double)StringOps.ahgo(args[1]), (double)StringOps.ahgo(args[2]), StringOps.ahhb(args[3]), (double)StringOps.ahgo(args[4]), (double)StringOps.ahgo(args[5]));
			return null;
		case 989229556:
			return GetStyle();
		case 1103375619:
			return GetOrCreateItems((LayoutNode13)args[0]);
		case 1566456001:
			return GetItems();
		case 1756383582:
			AddSegment((TextToken)args[0]);
			return null;
		case 1904628376:
			CloseItems();
			return null;
		case 1968883651:
			Fill((IPropertySetter)args[0]);
			return null;
		default:
			return base.Invoke(name, id, args);
		}
	}

	/// <summary>
	/// Registers nine names before the base class adds its own.
	/// </summary>
	public override void SetHandler(DynamicArray<string> names)
	{
		names.Add(StringDecoder2.GetString(1579425654));
		names.Add(StringDecoder2.GetString(1580455396));
		names.Add(StringDecoder2.GetString(1579425543));
		names.Add(StringDecoder2.GetString(1580360750));
		names.Add(StringDecoder2.GetString(1579425577));
		names.Add(StringDecoder2.GetString(1580238726));
		names.Add(StringDecoder2.GetString(1580232522));
		names.Add(StringDecoder2.GetString(1580722793));
		names.Add(StringDecoder2.GetString(1580725513));
		base.SetHandler(names);
	}
}

/// <summary>
/// Stores a box as four edge values with an optional anchor object on each side, a source, a fixed
/// flag and an integer id, and exposes them through MemberAccessor's id-keyed member access. Width,
/// height and centres are derived from the edge values, while GetTopEdge and GetBottomEdge use an
/// anchor's efrg value when that anchor is set. Each override switches on a numeric member id and
/// hands any id it does not handle to the base class, so one id names the same member in every
/// setter and getter.
/// </summary>
internal class BoundingBox3 : MemberAccessor
{
	public BoundingBox3()
	{
		// The reset runs before any field is read; the four edges keep their default 0 because
		// ResetFields leaves them untouched.
		BoundingBox3.ResetFields(this);
	}

	protected static void ResetFields(BoundingBox3 box)
	{
		// Clears the anchor and source references, unsets IsFixed and sets Id to -1, but leaves
		// Left, Right, Top and Bottom alone, so calling it on a used box keeps its edges.
		box.Source = null;
		box.LeftAnchor = null;
		box.TopAnchor = null;
		box.BottomAnchor = null;
		box.RightAnchor = null;
		box.IsFixed = false;
		box.Id = -1;
	}

	public virtual double GetWidth()
	{
		// Left minus Right: with Left 10 and Right 4 the width is 6, and the result is negative
		// whenever Right exceeds Left.
		return this.Left - this.Right;
	}

	public virtual double GetHeight()
	{
		return this.Top - this.Bottom;
	}

	public virtual double GetCenterX()
	{
		// Measured from Right: with Left 10 and Right 4 this is 4 + 6 / 2 = 7.
		return this.Right + this.GetWidth() / 2.0;
	}

	public virtual double GetCenterY()
	{
		return this.Bottom + this.GetHeight() / 2.0;
	}

	public virtual bool HasLeftAnchor()
	{
		return this.LeftAnchor != null;
	}

	public virtual bool HasTopAnchor()
	{
		return this.TopAnchor != null;
	}

	public virtual bool HasBottomAnchor()
	{
		return this.BottomAnchor != null;
	}

	public virtual bool HasRightAnchor()
	{
		return this.RightAnchor != null;
	}

	public virtual double GetEdgeSpan()
	{
		// Built from the anchor-aware edges, so it differs from GetHeight whenever an anchor
		// supplies an edge.
		return this.GetTopEdge() - this.GetBottomEdge();
	}

	public virtual double GetTopEdge()
	{
		if (this.HasLeftAnchor())
		{
			return this.LeftAnchor.efrg;
		}
		return this.Top;
	}

	public virtual double GetBottomEdge()
	{
		// An anchor's efrg value takes precedence over the stored Bottom; without one the plain
		// field is returned.
		if (this.HasBottomAnchor())
		{
			return this.BottomAnchor.efrg;
		}
		return this.Bottom;
	}

	public virtual string DescribeBounds()
	{
		// Builds the text in the order Right, Left, Bottom, Top, each passed through
		// DoubleComparer.RoundTo with a Tolerance built from 2 and converted with cpzx, joined by
		// looked-up separators; the separator after Right and after Bottom is the same entry.
		string text = ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843731277), ValueConverter2.cpzx((object)DoubleComparer.RoundTo(this.Right, new Tolerance<int>(2, true)))), StringTable5.Lookup(-844748075));
		text = ValueConverter2.cqab(ValueConverter2.cqab(text, ValueConverter2.cpzx((object)DoubleComparer.RoundTo(this.Left, new Tolerance<int>(2, true)))), StringTable5.Lookup(-843731270));
		text = ValueConverter2.cqab(ValueConverter2.cqab(text, ValueConverter2.cpzx((object)DoubleComparer.RoundTo(this.Bottom, new Tolerance<int>(2, true)))), StringTable5.Lookup(-844748075));
		return ValueConverter2.cqab(text, ValueConverter2.cpzx((object)DoubleComparer.RoundTo(this.Top, new Tolerance<int>(2, true))));
	}

	public override double SetNumberField(string name, int id, double value, bool flag)
	{
		int num = id;
		// The ids are split at 437082891 into two smaller switches; any id matched by neither,
		// including the anchor, source and IsFixed ids, goes to the base class.
		if (num <= 437082891)
		{
			switch (num)
			{
			case 4202101:
				this.Top = value;
				return value;
			case 437082891:
				this.Bottom = value;
				return value;
			}
		}
		else
		{
			switch (num)
			{
			case 847852583:
				this.Right = value;
				return value;
			case 1717616342:
				// The int cast drops the fraction toward zero, so 3.9 is stored as 3, while the
				// unconverted value is still returned.
				this.Id = (int)value;
				return value;
			case 2089909180:
				this.Left = value;
				return value;
			}
		}
		return base.SetNumberField(name, id, value, flag);
	}

	public override object __nccbf0bf152ed9c36c4ffae95(string name, int id, object value, bool flag)
	{
		// Object-valued counterpart of SetNumberField that also covers anchors, Source and
		// IsFixed; edge values are converted with cpzk, IsFixed with cqac and Id with cpzl, and
		// the input object is returned unchanged.
		switch (id)
		{
		case 4202101:
			this.Top = (double)ValueConverter2.cpzk(value);
			return value;
		case 180645143:
			// Anchors and Source use a direct cast, so a value of another type throws
			// InvalidCastException, while null is stored as is.
			this.BottomAnchor = (SaveState)value;
			return value;
		case 437082891:
			this.Bottom = (double)ValueConverter2.cpzk(value);
			return value;
		case 577670377:
			this.LeftAnchor = (SaveState)value;
			return value;
		case 607902559:
			this.IsFixed = ValueConverter2.cqac(value);
			return value;
		case 847852583:
			this.Right = (double)ValueConverter2.cpzk(value);
			return value;
		case 1510960944:
			this.TopAnchor = (SaveState)value;
			return value;
		case 1717616342:
			this.Id = ValueConverter2.cpzl(value);
			return value;
		case 1842566773:
			this.Source = (ColorSpec)value;
			return value;
		case 2029742899:
			this.RightAnchor = (SaveState)value;
			return value;
		case 2089909180:
			this.Left = (double)ValueConverter2.cpzk(value);
			return value;
		}
		return base.__nccbf0bf152ed9c36c4ffae95(name, id, value, flag);
	}

	public override object GetField(string name, int id, bool option1, bool option2, bool option3)
	{
		// Returns stored fields and computed results directly, while each id that InvokeMethod
		// handles yields a new PropertyAccessor bound to this box, carrying a looked-up name and
		// the same id, instead of a value.
		switch (id)
		{
		case 4202101:
			return this.Top;
		case 28964551:
			return this.HasLeftAnchor();
		case 85512599:
			return new PropertyAccessor(this, StringTable5.Lookup(-843730982), 85512599);
		case 106488656:
			return new PropertyAccessor(this, StringTable5.Lookup(-843730959), 106488656);
		case 180645143:
			return this.BottomAnchor;
		case 351382143:
			return new PropertyAccessor(this, StringTable5.Lookup(-843731098), 351382143);
		case 437082891:
			return this.Bottom;
		case 506617473:
			return new PropertyAccessor(this, StringTable5.Lookup(-843731076), 506617473);
		case 557417021:
			return new PropertyAccessor(this, StringTable5.Lookup(-843732923), 557417021);
		case 577670377:
			return this.LeftAnchor;
		case 607902559:
			return this.IsFixed;
		case 621304977:
			return this.HasBottomAnchor();
		case 661122000:
			return new PropertyAccessor(this, StringTable5.Lookup(-843731018), 661122000);
		case 806562728:
			return new PropertyAccessor(this, StringTable5.Lookup(-843731004), 806562728);
		case 847852583:
			return this.Right;
		case 920681479:
			return this.GetHeight();
		case 1510960944:
			return this.TopAnchor;
		case 1569727974:
			return this.GetWidth();
		case 1717616342:
			return this.Id;
		// Width, height and centres each have two ids: the ones here return the value, while the
		// ids handled in InvokeMethod give an accessor from GetField.
		case 1731665091:
			return this.GetCenterX();
		case 1731665092:
			return this.GetCenterY();
		case 1769926862:
			return this.HasTopAnchor();
		case 1827304135:
			return new PropertyAccessor(this, StringTable5.Lookup(-843731136), 1827304135);
		case 1831959770:
			return new PropertyAccessor(this, StringTable5.Lookup(-843731048), 1831959770);
		case 1831959771:
			return new PropertyAccessor(this, StringTable5.Lookup(-843731062), 1831959771);
		case 1842566773:
			return this.Source;
		case 1867040319:
			return new PropertyAccessor(this, StringTable5.Lookup(-843731179), 1867040319);
		case 1970409517:
			return this.HasRightAnchor();
		case 2029742899:
			return this.RightAnchor;
		case 2078415748:
			return new PropertyAccessor(this, StringTable5.Lookup(-843731156), 2078415748);
		case 2089909180:
			return this.Left;
		}
		return base.GetField(name, id, option1, option2, option3);
	}

	public override double GetNumberField(string name, int id, bool option1, bool option2)
	{
		// Numeric subset of GetField; Id is widened to double, so the default -1 reads as -1.0.
		switch (id)
		{
		case 4202101:
			return this.Top;
		case 437082891:
			return this.Bottom;
		case 847852583:
			return this.Right;
		case 920681479:
			return this.GetHeight();
		case 1569727974:
			return this.GetWidth();
		case 1717616342:
			return (double)this.Id;
		case 1731665091:
			return this.GetCenterX();
		case 1731665092:
			return this.GetCenterY();
		case 2089909180:
			return this.Left;
		}
		return base.GetNumberField(name, id, option1, option2);
	}

	public override object InvokeMethod(string name, int id, object[] args)
	{
		// Handles the twelve ids that GetField answers with a PropertyAccessor by running the
		// matching check or computation; args is not consulted.
		switch (id)
		{
		case 85512599:
			return this.HasTopAnchor();
		case 106488656:
			return this.HasLeftAnchor();
		case 351382143:
			return this.GetBottomEdge();
		case 506617473:
			return this.GetTopEdge();
		case 557417021:
			return this.GetWidth();
		case 661122000:
			return this.GetHeight();
		case 806562728:
			return this.HasBottomAnchor();
		case 1827304135:
			return this.DescribeBounds();
		case 1831959770:
			return this.GetCenterX();
		case 1831959771:
			return this.GetCenterY();
		case 1867040319:
			return this.GetEdgeSpan();
		case 2078415748:
			return this.HasRightAnchor();
		}
		return base.InvokeMethod(name, id, args);
	}

	public override void ListProperties(ElementList3<string> list)
	{
		// Adds nineteen looked-up names before handing the list to the base class.
		list.Add(StringTable5.Lookup(-843740647));
		list.Add(StringTable5.Lookup(-843732907));
		list.Add(StringTable5.Lookup(-843732892));
		list.Add(StringTable5.Lookup(-843732880));
		list.Add(StringTable5.Lookup(-843732982));
		list.Add(StringTable5.Lookup(-843732955));
		list.Add(StringTable5.Lookup(-843732942));
		list.Add(StringTable5.Lookup(-843732799));
		list.Add(StringTable5.Lookup(-843732770));
		list.Add(StringTable5.Lookup(-843732756));
		list.Add(StringTable5.Lookup(-845046378));
		list.Add(StringTable5.Lookup(-843732740));
		list.Add(StringTable5.Lookup(-843732850));
		list.Add(StringTable5.Lookup(-844739764));
		list.Add(StringTable5.Lookup(-844737428));
		list.Add(StringTable5.Lookup(-844175305));
		list.Add(StringTable5.Lookup(-844186389));
		list.Add(StringTable5.Lookup(-844174610));
		list.Add(StringTable5.Lookup(-844174605));
		base.ListProperties(list);
	}

	public double Left;

	public double Right;

	public double Top;

	public double Bottom;

	public ColorSpec Source;

	public SaveState LeftAnchor;

	public SaveState TopAnchor;

	public SaveState BottomAnchor;

	public SaveState RightAnchor;

	public bool IsFixed;

	public int Id;
}

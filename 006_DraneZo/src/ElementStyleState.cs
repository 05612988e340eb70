/// <summary>
/// Assembles a text document from ScaleNode lists. FillChildren turns each node into a formatted
/// item and stores the batch as one child list, and BuildText joins every child list into numbered
/// segments between a fixed header and trailer. GetText returns text that was set explicitly, and
/// otherwise rebuilds from the children on every call. Each item carries the node's id, level, mode
/// name, rounded size and a style string read from the node's style object. SetField, GetField and
/// InvokeMethod expose these members to callers that address them by integer code.
/// </summary>
internal sealed class ElementStyleState :  MemberAccessor
{
	public string  text;
	
	public ElementList3<object>  children;

	public ElementStyleState()
	{
		// Reset leaves text null and children empty, so GetText works before anything is filled
		// in.
		Reset(this);
	}

	protected  static  void  Reset(ElementStyleState  a)
	{
		a.text = null;
		a.children = new ElementList3<object> () ;
	}

	public  static string  ModeName(DescriptionBase  a)
	{
		// Modes 1, 2 and 3 each have their own name, and any other mode, including 0, falls back
		// to the last lookup.
		switch(a.Mode)
		{
			case 1:
			return StringTable5.Lookup(-845016507);
			
			case 2:
			return StringTable5.Lookup(-845099479);
			
			case 3:
			return StringTable5.Lookup(-845099508);
			
		}

		return StringTable5.Lookup(-844883341);
	}

	public  static string  BuildStyle(DescriptionBase  a, object  b)
	{
		string  a2 = string.Empty;

		// Only a missing or default description adds the three-fold wrapping of the style object's
		// text member, and only when that member's text is non-null.
		if(a == null || a == DescriptionBase.Default)
		{
			if(ValueConverter2.ToText(ValueConverter2.GetMember(b, StringTable5.Lookup(-844868247), 1266519994, true)) != null)
				a2 = ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843710616), ValueConverter2.ToText(ValueConverter2.GetMember(b, StringTable5.Lookup(-844868247), 1266519994, true))), StringTable5.Lookup(-843710706)), ValueConverter2.ToText(ValueConverter2.GetMember(b, StringTable5.Lookup(-844868247), 1266519994, true))), StringTable5.Lookup(-843710692)), ValueConverter2.ToText(ValueConverter2.GetMember(b, StringTable5.Lookup(-844868247), 1266519994, true))), StringTable5.Lookup(-843710675));
									
		}

		// A zero flag value skips all three tests; otherwise each set flag appends its own
		// fragment, in first, second, third order.
		if((int) ValueConverter2.GetNumber(b, StringTable5.Lookup(-844747323), 69051697, true) != 0)
		{
			if(FlagTests.IsFirstSet((int) ValueConverter2.GetNumber(b, StringTable5.Lookup(-844747323), 69051697, true)))
				a2 = ValueConverter2.Concat(a2, StringTable5.Lookup(-843710526));

			if(FlagTests.IsSecondSet((int) ValueConverter2.GetNumber(b, StringTable5.Lookup(-844747323), 69051697, true)))
				a2 = ValueConverter2.Concat(a2, StringTable5.Lookup(-843710499));

			if(FlagTests.IsThirdSet((int) ValueConverter2.GetNumber(b, StringTable5.Lookup(-844747323), 69051697, true)))
				a2 = ValueConverter2.Concat(a2, StringTable5.Lookup(-843710488));
		}

		a2 = ValueConverter2.Concat(a2, FormatUnit((ColorSpec) ValueConverter2.GetMember(b, StringTable5.Lookup(-844749415), 1247572323, true)));
		
		a2 = ValueConverter2.Concat(a2, FormatSize(ValueConverter2.GetNumber(b, StringTable5.Lookup(-844729154), 1280549057, true)));

		return a2;
	}

	public  static string  FormatUnit(ColorSpec  a)
	{
		// A transparent color adds nothing to the style.
		if(a.CheckTransparent())
			return string.Empty;

		return ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843710580), a.GetConvertedText()), StringTable5.Lookup(-843720722));
	}

	public  static string  FormatSize(double  a)
	{
		// A size of exactly 11.0 is left out. Any other size is doubled, rounded and written
		// twice, so 12 yields 24 in both places.
		if(a == 11.0)
			return string.Empty;

		return ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843710555), ValueConverter2.ToText(Equality.RoundValue(a * 2.0))), StringTable5.Lookup(-843720722)), StringTable5.Lookup(-843710544)), ValueConverter2.ToText(Equality.RoundValue(a * 2.0))), StringTable5.Lookup(-843720722));
	}

	public string  SetText(object  a)
	{
		// The converted text is stored and returned, and from then on GetText uses it instead of
		// BuildText.
		return text = ValueConverter2.ToText(a);
	}

	public string  GetText()
	{
		if(text == null)
			return BuildText();

		return text;
	}

	public  void  FillChildren(ElementList3<object>  a)
	{
		string  a2;

		ScaleNode  b;

		int  a3;
		ElementList3<string>  a4;

		a4 = new ElementList3<string> () ;
		
		a2 = string.Empty;
		
		a3 = 0;
		// The running label a2 carries over between nodes. With the numbering fragment written as
		// P and three plain nodes where only the second is Cumulative, node 0 gets P1. Node 1
		// appends a separator and P2, giving P1-sep-P2. Node 2 resets the label to P3. Each item's
		// text is its label followed by its caption.
		while(a3 < a.Count)
		{
			int  a5;
			ScaleNode a6;
			a6 = (ScaleNode) a[a3];
			
			a5 = a3++;
			b = a6;
			// Nodes with custom text bypass the label but still use up an index, so the next
			// node's number skips past them.
			if(b.CustomText != null)
			{
				a4.Add(FormatItem(b, b.CustomText));
				
				continue;
			}

			if(a5 != 0)
			{
				a2 = ValueConverter2.Concat(a2, StringTable5.Lookup(-844757322));
				
			}

			if(b.Cumulative)
			{
				a2 = ValueConverter2.Concat(a2, ValueConverter2.Concat(StringTable5.Lookup(-844751658), ValueConverter2.ToText((a5 + 1))));
				
			}
			else
			{
				a2 = ValueConverter2.Concat(StringTable5.Lookup(-844751658), ValueConverter2.ToText((a5 + 1)));
				
			}

			a4.Add(FormatItem(b, ValueConverter2.Concat(a2, b.Caption)));
			
		}

		// The whole batch is added as a single child, so each FillChildren call becomes one
		// segment in BuildText.
		children.Add(a4);
	}

	public string  FormatSegment(int  a, string  b)
	{
		return ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843712439), ValueConverter2.ToText(a)), StringTable5.Lookup(-843712398)), StringTable5.Lookup(-843712474)), b), StringTable5.Lookup(-843712311));
	}

	public string  FormatItem(ScaleNode  a, string  b)
	{
		return ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(
			ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(
			ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(
			ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(
			ValueConverter2.Concat(
			StringTable5.Lookup(-843712286), ValueConverter2.ToText(a.Id)), StringTable5.Lookup(-844754352)), StringTable5.Lookup(-843712260)), ValueConverter2.ToText(a.Level)), StringTable5.Lookup(-843720722)), StringTable5.Lookup(-843712363)), ModeName(a.Description)), StringTable5.Lookup(-843720722)), StringTable5.Lookup(-843712339)), b), StringTable5.Lookup(-843720722)), StringTable5.Lookup(-843712188)), StringTable5.Lookup(-843715863)), StringTable5.Lookup(-843712154)), ValueConverter2.ToText(Equality.RoundValue(a.Size))), StringTable5.Lookup(-843712144)), StringTable5.Lookup(-843715907)), StringTable5.Lookup(-843712234)), BuildStyle(a.Description, a.Style)), StringTable5.Lookup(-843712232)), StringTable5.Lookup(-843712215));
	}

	public string  BuildText()
	{
		string  a = ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843718177), StringTable5.Lookup(-843712198)), StringTable5.Lookup(-843712089));
		
		int  b = 0;
		string  c = null;
		int  a3 = 0;
		// Each child list is concatenated in order and wrapped by FormatSegment with its
		// zero-based position.
		while(a3 < children.Count)
		{
			ElementList3<string> a4;
			a4 = (ElementList3<string>) ElementList3<object>.Unwrap<string>((IAttributeMap2) children[a3]);
			a3++;
			c = string.Empty;
			int  a5 = 0;
			while(a5 < a4.Count)
			{
				string  a2;
				a2 = a4[a5];
				a5++;
				c = ValueConverter2.Concat(c, a2);
			}

			a = ValueConverter2.Concat(a, FormatSegment(b, c));
			b++;
		}

		// The second pass emits one fragment per child, numbered from 1 with the preceding
		// zero-based index beside it; two children give the pairs (1, 0) and (2, 1).
		b = 1;
		int  b2 = 0;
		while(b2 < children.Count)
		{
			_ = (ElementList3<string>) ElementList3<object>.Unwrap<string>((IAttributeMap2) children[b2]);
			b2++;
			a = ValueConverter2.Concat(a, ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843711685), ValueConverter2.ToText(b)), StringTable5.Lookup(-844754352)), StringTable5.Lookup(-843711532)), ValueConverter2.ToText((b - 1))), StringTable5.Lookup(-843720722)), StringTable5.Lookup(-843711499)));
			b++;
		}

		a = ValueConverter2.Concat(a, StringTable5.Lookup(-843711610));
		
		return a;
	}

	public  override object  SetField(string  a, int  a2, object  b, bool  c)
	{
		switch(a2)
		{
			// Both text codes end up storing the converted value; this one goes through SetText.
			case 4393399:
			
			SetText(b);
			
			return b;
			
			case 5991895:
			text = ValueConverter2.ToText(b);
			
			return b;
			
			case 55944559:
			
			// Replaces the child collection outright rather than appending to it.
			children = (ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) b);
			
			return b;
			
		}

		// Codes not handled here fall through to the base class, as they also do in GetField and
		// InvokeMethod.
		return base.SetField(a, a2, b, c);
	}

	public  override object  GetField(string  a, int  a2, bool  a3, bool  a4, bool  a5)
	{
		switch(a2)
		{
			// Codes that match the methods in InvokeMethod return an accessor bound to this
			// instance instead of a value.
			case 1177442722:
			
			return new PropertyAccessor(this, StringTable5.Lookup(-843714905), 1177442722);
			
			case 1282343273:
			
			return new PropertyAccessor(this, StringTable5.Lookup(-843711599), 1282343273);
			
			case 1081434510:
			
			return new PropertyAccessor(this, StringTable5.Lookup(-843711569), 1081434510);
			
			case 1398067541:
			
			return new PropertyAccessor(this, StringTable5.Lookup(-843711558), 1398067541);
			
			case 431579994:
			
			return new PropertyAccessor(this, StringTable5.Lookup(-843714659), 431579994);
			
			case 649581134:
			
			return new PropertyAccessor(this, StringTable5.Lookup(-843714677), 649581134);
			
			// This code returns built text when none is set, while 5991895 returns the raw field,
			// which may be null.
			case 4393399:
			
			return GetText();
			
			case 5991895:
			
			return text;
			
			case 55944559:
			
			return children;
			
		}

		return base.GetField(a, a2, a3, a4, a5);
	}

	public  override object  InvokeMethod(string  a, int  a2, object[] a3)
	{
		switch(a2)
		{
			case 1177442722:
			
			return BuildText();
			
			case 1282343273:
			
			return FormatItem((ScaleNode) a3[0], ValueConverter2.ToText(a3[1]));
			
			case 1398067541:
			
			FillChildren((ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) a3[0]));
			
			return null;
			
			case 1081434510:
			
			return FormatSegment(ValueConverter2.ToInt(a3[0]), ValueConverter2.ToText(a3[1]));
			
			case 649581134:
			
			return GetText();
			
			case 431579994:
			
			return SetText(a3[0]);
			
		}

		return base.InvokeMethod(a, a2, a3);
	}


	public override void ListProperties(ElementList3<string> a)
	{
		// Three names are listed ahead of the ones the base class adds.
		a.Add(StringTable5.Lookup(-843971498));
		a.Add(StringTable5.Lookup(-844165830));
		a.Add(StringTable5.Lookup(-844734444));
		base.ListProperties(a);
	}
}

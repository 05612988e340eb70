/*
 * Holds one positioned text token: its text, with a cached length, leading and trailing whitespace
 * counts and a cached blank flag, plus bounds, font, color, tag and two scale values. SetText
 * keeps Length and the whitespace counts in step with Text, and ComputeIsBlank fills IsEmpty once.
 * The overrides at the end expose these fields and methods by numeric id for get, set and invoke
 * calls, and hand unknown ids to RangeNode3.
 */
using System;

internal class Token3 : RangeNode3, IPaintState
{
	/// <summary>
	/// Written by SetOpacity.
	/// </summary>
	public double Scale;

	/// <summary>
	/// Written by SetScale.
	/// </summary>
	public double ScaleFactor;

	public bool IsSelected;

	/// <summary>
	/// Integer whose top byte HasTransparency treats as alpha.
	/// </summary>
	public int Color;

	public string FontName;

	public string Name;

	public bool IsHidden;

	public string Tag;

	public string Text;

	public int Length;

	/// <summary>
	/// Cached result of ComputeIsBlank, valid only while EmptyChecked is true.
	/// </summary>
	public bool IsEmpty;

	public bool EmptyChecked;

	/// <summary>
	/// Counted by CountEdgeWhitespace from the start and the end of Text.
	/// </summary>
	public int LeadingCount;

	public int TrailingCount;

	/// <summary>
	/// The arguments reach Initialize's parameters by position: xs, ys, wd and hi become Right,
	/// Bottom, Left and Top, encoding becomes Color and text becomes Tag.
	/// </summary>
	public Token3(string name, double xs, double ys, double wd, double hi, string fontName, int encoding, string text)
		: base(BaseArgs.None)
	{
		Initialize(this, name, xs, ys, wd, hi, fontName, encoding, text);
	}

	protected static void Initialize(Token3 token, string name, double right, double bottom, double left, double top, string fontName, int color, string tag)
	{
		token.EmptyChecked = false;
		token.IsEmpty = false;
		token.Length = 0;
		RangeNode3.Initialize(token);
		token.Name = name;
		// Text starts as a copy of name, and SetText fills Length, LeadingCount and TrailingCount
		// from it.
		token.SetText(name);
		token.FontName = fontName;
		token.Tag = tag;
		token.SetBounds(right, bottom, left, top);
		token.Color = color;
		token.Scale = 0.0;
		token.ScaleFactor = 0.0;
		token.IsHidden = false;
		// Id -1 is assigned after the base initializer has run, so it replaces any value that
		// initializer gave Id.
		token.Id = -1;
		token.IsSelected = false;
	}

	public virtual bool HasTransparency()
	{
		// Shifts the top byte down and masks it, so a negative int still yields 0 to 255. A top
		// byte of 0x80 gives 128, which is below 255 and reports transparency; a top byte of 0xFF
		// reports none.
		return (Color >> 24 & 0xFF) < 255;
	}

	public virtual void SetOpacity(double value)
	{
		Scale = value;
	}

	public virtual void SetScale(double value)
	{
		ScaleFactor = value;
	}

	public virtual void SetVisible(bool value)
	{
		IsHidden = value;
	}

	public virtual Token3 GetTransform()
	{
		return this;
	}

	public virtual void SetBounds(double right, double bottom, double left, double top)
	{
		Right = right;
		Bottom = bottom;
		Left = left;
		Top = top;
	}

	public virtual string GetText()
	{
		return Text;
	}

	public virtual string CharAt(int index)
	{
		return TextScriptClassifier.CharAt(Text, index);
	}

	public virtual int GetLength()
	{
		return Length;
	}

	public virtual bool EndsWithSpace()
	{
		return TextScriptClassifier.IsDefaultValue(CharAt(this.GetLength() - 1));
	}

	public virtual string SetText(string value)
	{
		Text = value;
		// A null value throws here, after Text has already been set to null.
		Length = value.Length;
		CountEdgeWhitespace();
		return value;
	}

	public virtual bool IsSameAs(Token3 other)
	{
		// Tops within a tolerance of 1.0 count as equal. The texts are then compared with ordinal
		// string equality, and bounds other than Top are ignored.
		if (!DoubleComparer.AreApproximatelyEqual(Top, other.Top, new Tolerance<double>(1.0, true)))
		{
			return false;
		}
		return this.GetText() == other.GetText();
	}

	/// <summary>
	/// Leading characters count while they match any of three table strings; trailing ones count
	/// while they match only the first two. A text made only of characters matching the first two
	/// gets both counts equal to its length. For a length-5 text where the first two and the last
	/// character match, the counts are 2 and 1.
	/// </summary>
	public virtual void CountEdgeWhitespace()
	{
		LeadingCount = 0;
		string text = null;
		int index = 0;
		while (index < this.GetLength())
		{
			int current = index++;
			text = CharAt(current);
			if (text != StringTable5.Lookup(-844756260) && text != StringTable5.Lookup(-844753803) && text != StringTable5.Lookup(-844709576))
			{
				break;
			}
			LeadingCount++;
		}
		TrailingCount = 0;
		for (int offset = 0; offset < this.GetLength(); offset++)
		{
			text = CharAt(this.GetLength() - offset - 1);
			if (text != StringTable5.Lookup(-844756260) && text != StringTable5.Lookup(-844753803))
			{
				break;
			}
			TrailingCount++;
		}
	}

	public virtual bool ComputeIsBlank()
	{
		// The result is computed once and cached. Later changes to Text do not update it until
		// EmptyChecked is cleared through Initialize or SetField.
		if (!EmptyChecked)
		{
			// Text passes through four TextHelper.Split steps, each keyed by a different table
			// string and read back with GetAttribute(string.Empty). The token counts as blank when
			// the final result is the empty string.
			IsEmpty = TextHelper.Split(TextHelper.Split(TextHelper.Split(TextHelper.Split(Text, StringTable5.Lookup(-844756260)).GetAttribute(string.Empty), StringTable5.Lookup(-844753803)).GetAttribute(string.Empty), StringTable5.Lookup(-843740282)).GetAttribute(string.Empty), StringTable5.Lookup(-843739789)).GetAttribute(string.Empty) == string.Empty;
			EmptyChecked = true;
		}
		return IsEmpty;
	}

	public virtual string Describe()
	{
		string text = StringTable5.Lookup(-843740275);
		text = ValueConverter2.Concat(text, ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843740262), FontName), StringTable5.Lookup(-843739694)));
		text = ValueConverter2.Concat(text, ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843740227), TextScriptClassifier.FormatNumber(Right)), StringTable5.Lookup(-843739698)), TextScriptClassifier.FormatNumber(Bottom)), StringTable5.Lookup(-843738025)));
		// A null or empty Name takes the second pair of wrapper strings; otherwise the first pair
		// is used.
		text = ((!StringChecker.IsNullOrEmpty(Name)) ? ValueConverter2.Concat(text, ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843738097), Name), StringTable5.Lookup(-843738082))) : ValueConverter2.Concat(text, ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843738021), Name), StringTable5.Lookup(-843737999))));
		text = ValueConverter2.Concat(text, ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843738065), TextScriptClassifier.FormatNumber(GetWidth())), StringTable5.Lookup(-843740449)), TextScriptClassifier.FormatNumber(GetHeight())), StringTable5.Lookup(-843738025)));
		text = ValueConverter2.Concat(text, ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843741166), StringTable5.Lookup(-843737913)), ValueConverter2.ToText(Color)), StringTable5.Lookup(-843739694)), StringTable5.Lookup(-843740977)));
		text = ValueConverter2.Concat(text, StringTable5.Lookup(-843737896));
		string text2 = string.Empty;
		// A null Tag is written as an empty string, and Scale, ScaleFactor and IsHidden are
		// appended after it.
		text2 = ((Tag != null) ? Tag : string.Empty);
		text = ValueConverter2.Concat(text, ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(text2, StringTable5.Lookup(-844379433)), TextScriptClassifier.FormatNumber(Scale)), StringTable5.Lookup(-844379433)), TextScriptClassifier.FormatNumber(ScaleFactor)), StringTable5.Lookup(-844379433)), ObjectFormatter.Format(IsHidden)));
		text = ValueConverter2.Concat(text, StringTable5.Lookup(-843737865));
		return ValueConverter2.Concat(text, StringTable5.Lookup(-843737864));
	}

	public override double SetNumberField(string name, int id, double value, bool flag)
	{
		int key = id;
		// Ids are split at 738928180 into two switches. Integer fields take the double truncated
		// toward zero by the cast, so 3.9 sets Length to 3. The input value is returned unchanged,
		// and unknown ids go to the base class.
		if (key <= 738928180)
		{
			switch (key)
			{
			case 147188701:
				ScaleFactor = value;
				return value;
			case 520590566:
				Length = (int)value;
				return value;
			case 738928180:
				TrailingCount = (int)value;
				return value;
			}
		}
		else
		{
			switch (key)
			{
			case 1499629973:
				LeadingCount = (int)value;
				return value;
			case 1569317187:
				Color = (int)value;
				return value;
			case 1119431485:
				Scale = value;
				return value;
			}
		}
		return base.SetNumberField(name, id, value, flag);
	}

	public override object SetField(string name, int id, object value, bool flag)
	{
		// Values are converted through ValueConverter2, and the unconverted value is returned. Id
		// 834174833 sets Text alone and leaves Length and the whitespace counts as they were,
		// while 1155919697 goes through SetText and updates them.
		int key = id;
		if (key <= 623856602)
		{
			switch (key)
			{
			case 4245327:
				Tag = ValueConverter2.ToText(value);
				return value;
			case 147188701:
				ScaleFactor = ValueConverter2.ToDouble(value);
				return value;
			case 223425329:
				Name = ValueConverter2.ToText(value);
				return value;
			case 229321306:
				IsSelected = ValueConverter2.ToBoolean(value);
				return value;
			case 437097456:
				EmptyChecked = ValueConverter2.ToBoolean(value);
				return value;
			case 520590566:
				Length = ValueConverter2.ToInt32(value);
				return value;
			case 623856602:
				FontName = ValueConverter2.ToText(value);
				return value;
			}
		}
		else
		{
			switch (key)
			{
			case 738928180:
				TrailingCount = ValueConverter2.ToInt32(value);
				return value;
			case 1499629973:
				LeadingCount = ValueConverter2.ToInt32(value);
				return value;
			case 1876572813:
				IsEmpty = ValueConverter2.ToBoolean(value);
				return value;
			case 834174833:
				Text = ValueConverter2.ToText(value);
				return value;
			case 1155919697:
				SetText(ValueConverter2.ToText(value));
				return value;
			case 1269229217:
				IsHidden = ValueConverter2.ToBoolean(value);
				return value;
			case 1569317187:
				Color = ValueConverter2.ToInt32(value);
				return value;
			case 1119431485:
				Scale = ValueConverter2.ToDouble(value);
				return value;
			}
		}
		return base.SetField(name, id, value, flag);
	}

	public override object GetField(string name, int id, bool flag1, bool flag2, bool flag3)
	{
		int key = id;
		// Data ids return the field's value. Each id that returns a PropertyAccessor here is also
		// one InvokeMethod handles. Id 1504773667 runs ComputeIsBlank and returns its value.
		if (key <= 738928180)
		{
			switch (key)
			{
			case 2225338:
				return new PropertyAccessor(this, StringTable5.Lookup(-843737832), 2225338);
			case 4245327:
				return Tag;
			case 20460283:
				return new PropertyAccessor(this, StringTable5.Lookup(-843737631), 20460283);
			case 137938092:
				return new PropertyAccessor(this, StringTable5.Lookup(-843737950), 137938092);
			case 143608744:
				return new PropertyAccessor(this, StringTable5.Lookup(-844758839), 143608744);
			case 147188701:
				return ScaleFactor;
			case 223425329:
				return Name;
			case 229321306:
				return IsSelected;
			case 337445660:
				return new PropertyAccessor(this, StringTable5.Lookup(-843739575), 337445660);
			case 425505247:
				return new PropertyAccessor(this, StringTable5.Lookup(-843737606), 425505247);
			case 437097456:
				return EmptyChecked;
			case 510874828:
				return new PropertyAccessor(this, StringTable5.Lookup(-843737804), 510874828);
			case 520590566:
				return Length;
			case 623856602:
				return FontName;
			case 664524946:
				return new PropertyAccessor(this, StringTable5.Lookup(-843737708), 664524946);
			case 738928180:
				return TrailingCount;
			}
		}
		else
		{
			switch (key)
			{
			case 1605068346:
				return new PropertyAccessor(this, StringTable5.Lookup(-843737964), 1605068346);
			case 2007595516:
				return new PropertyAccessor(this, StringTable5.Lookup(-843737790), 2007595516);
			case 1809856436:
				return new PropertyAccessor(this, StringTable5.Lookup(-843737762), 1809856436);
			case 2002741759:
				return new PropertyAccessor(this, StringTable5.Lookup(-843737746), 2002741759);
			case 1143175375:
				return new PropertyAccessor(this, StringTable5.Lookup(-843737735), 1143175375);
			case 869008031:
				return new PropertyAccessor(this, StringTable5.Lookup(-843737848), 869008031);
			case 1528543519:
				return new PropertyAccessor(this, StringTable5.Lookup(-843737654), 1528543519);
			case 1499629973:
				return LeadingCount;
			case 1504773667:
				return ComputeIsBlank();
			case 1876572813:
				return IsEmpty;
			case 834174833:
				return Text;
			case 1155919697:
				return GetText();
			case 1269229217:
				return IsHidden;
			case 1402734854:
				return GetLength();
			case 1569317187:
				return Color;
			case 1119431485:
				return Scale;
			}
		}
		return base.GetField(name, id, flag1, flag2, flag3);
	}

	public override double GetNumberField(string name, int id, bool flag1, bool flag2)
	{
		int key = id;
		// Id 1402734854 reads the same Length through GetLength; it has no setter case in
		// SetNumberField or SetField.
		if (key <= 738928180)
		{
			switch (key)
			{
			case 147188701:
				return ScaleFactor;
			case 520590566:
				return Length;
			case 738928180:
				return TrailingCount;
			}
		}
		else
		{
			switch (key)
			{
			case 1499629973:
				return LeadingCount;
			case 1402734854:
				return GetLength();
			case 1569317187:
				return Color;
			case 1119431485:
				return Scale;
			}
		}
		return base.GetNumberField(name, id, flag1, flag2);
	}

	public override object InvokeMethod(string name, int id, object[] args)
	{
		int key = id;
		// Arguments are read by position without a count check, and IsSameAs casts args[0] to
		// Token3. Methods with no result return null.
		if (key <= 510874828)
		{
			switch (key)
			{
			case 2225338:
				SetBounds(ValueConverter2.ToDouble(args[0]), ValueConverter2.ToDouble(args[1]), ValueConverter2.ToDouble(args[2]), ValueConverter2.ToDouble(args[3]));
				return null;
			case 20460283:
				SetScale(ValueConverter2.ToDouble(args[0]));
				return null;
			case 137938092:
				CountEdgeWhitespace();
				return null;
			case 143608744:
				return GetText();
			case 337445660:
				return Describe();
			case 425505247:
				SetOpacity(ValueConverter2.ToDouble(args[0]));
				return null;
			case 510874828:
				return GetTransform();
			}
		}
		else
		{
			switch (key)
			{
			case 1605068346:
				return ComputeIsBlank();
			case 2007595516:
				return IsSameAs((Token3)args[0]);
			case 1809856436:
				return SetText(ValueConverter2.ToText(args[0]));
			case 2002741759:
				return EndsWithSpace();
			case 1143175375:
				return GetLength();
			case 869008031:
				return CharAt(ValueConverter2.ToInt32(args[0]));
			case 1528543519:
				SetVisible(ValueConverter2.ToBoolean(args[0]));
				return null;
			case 664524946:
				return HasTransparency();
			}
		}
		return base.InvokeMethod(name, id, args);
	}

	public override void ListProperties(ElementList3<string> list)
	{
		// Seventeen table names are listed before the base class adds its own.
		list.Add(StringTable5.Lookup(-843737682));
		list.Add(StringTable5.Lookup(-843737527));
		list.Add(StringTable5.Lookup(-843737485));
		list.Add(StringTable5.Lookup(-843737587));
		list.Add(StringTable5.Lookup(-844950092));
		list.Add(StringTable5.Lookup(-844736312));
		list.Add(StringTable5.Lookup(-844755475));
		list.Add(StringTable5.Lookup(-845021021));
		list.Add(StringTable5.Lookup(-844737448));
		list.Add(StringTable5.Lookup(-843737569));
		list.Add(StringTable5.Lookup(-844915297));
		list.Add(StringTable5.Lookup(-843737559));
		list.Add(StringTable5.Lookup(-844877483));
		list.Add(StringTable5.Lookup(-844739952));
		list.Add(StringTable5.Lookup(-843737401));
		list.Add(StringTable5.Lookup(-843737387));
		list.Add(StringTable5.Lookup(-843737375));
		base.ListProperties(list);
	}
}

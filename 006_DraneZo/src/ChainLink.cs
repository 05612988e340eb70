/*
 * Represents one link in a chain of markers whose fields can be read, written and called either
 * directly or through integer member ids handled by the dynamic member base. The constructor fills
 * defaults, Create overrides selected fields, and the comparison methods relate two links by step
 * lists, timestamps, paths, kinds and entries kept in the Properties map. The overridden dispatch
 * methods map each member id to a field or method. The numeric and object setters write fields,
 * GetFlags and GetNumberWithFlags read them or return method bindings, and Invoke runs the
 * comparison methods.
 */
using System;

#pragma warning disable 1591

internal sealed class ChainLink : DynamicMemberBase
{
	public int Id;

	public double Amount;

	public double Timestamp;

	/// <summary>
	/// Static, so one value is shared by every link; the static constructor assigns it before the
	/// class is first used.
	/// </summary>
	public static double BaseRate;

	public static double UnitRate;

	public bool IsRelative;

	public bool IsEnabled;

	public bool IsVisible;

	public int Rank;

	public string Label;

	public object Properties;

	public int Order;

	public MarkerKind2 Kind;

	public string Code;

	public string Path;

	/// <summary>
	/// Compared element by element in StepsEqual and Precedes and joined into text by JoinSteps;
	/// empty after Initialize.
	/// </summary>
	public DynamicArray<int> Steps;

	public ChainLink Parent;

	public int Level;

	static ChainLink()
	{
		BaseRate = 5.0;
		UnitRate = 1.0;
	}

	public ChainLink()
	{
		Initialize(this);
	}

	/// <summary>
	/// Resets every instance field of the given link, so the constructor and any derived type get
	/// the same starting state; Rank and Order start at -1 and Level at 1.
	/// </summary>
	protected static void Initialize(ChainLink link)
	{
		link.Amount = 0.0;
		link.Timestamp = 0.0;
		link.Id = 0;
		link.Kind = MarkerKind2.Standard;
		link.Code = StringDecoder2.GetString(1580704052);
		link.Path = string.Empty;
		link.Level = 1;
		link.IsRelative = false;
		// A new array per call, so two links never share one step list.
		link.Steps = new DynamicArray<int>();
		link.IsEnabled = true;
		link.Parent = null;
		link.IsVisible = true;
		link.Rank = -1;
		link.Label = null;
		double num = WordBox.SizeCeiling;
		ColorMatchOption colorOption = ColorMatchOption.CreateAuto();
		// Properties is a map keyed by member ids. It holds four object entries: two false flags,
		// an automatic color option, and a null slot that Create fills with the caption. It also
		// holds two numeric entries, 0.0 and WordBox.SizeCeiling. IsSameAs reads the color option
		// and both numeric entries back by these same ids.
		link.Properties = new DynamicObjectMap(new int[] { 706732572, 741163617, 1247572323, 1266519994 }, new object[] { false, false, colorOption, null }, new int[2] { 69051697, 1280549057 }, new double[] { 0.0, num });
		link.Order = -1;
	}

	/// <summary>
	/// Starts from the defaults, then always sets id, kind, level and timestamp. A null caption or
	/// label, or an amount of -1.0, keeps the default. Example: Create(3, 2, kind, null, -1.0,
	/// 10.0, null) leaves Amount at 0.0 and Label null and sets Timestamp to 10.0.
	/// </summary>
	public static ChainLink Create(int id, int level, MarkerKind2 kind, string caption, double amount, double timestamp, string label)
	{
		ChainLink link = new ChainLink();
		link.Id = id;
		link.Kind = kind;
		link.Level = level;
		if (caption != null)
		{
			// Writes the caption into the Properties slot that Initialize left null; the text
			// returned by the call is discarded.
			StringOps.ToText(StringOps.SetMember(link.Properties, StringDecoder2.GetString(1580593294), 1266519994, caption));
		}
		if (amount != -1.0)
		{
			link.Amount = amount;
		}
		if (label != null)
		{
			link.Label = label;
		}
		link.Timestamp = timestamp;
		return link;
	}

	/// <summary>
	/// Joins the steps with the same decoded string that Initialize uses for Code, putting a
	/// separator only before the second and later elements. Example: [2, 5, 7] gives 2, separator,
	/// 5, separator, 7; an empty list gives the empty string.
	/// </summary>
	public string JoinSteps()
	{
		string text = string.Empty;
		int num = 0;
		DynamicArray<int> steps = Steps;
		while (num < steps.Count)
		{
			int index = steps[num];
			num++;
			if (text != string.Empty)
			{
				text = StringOps.Concat(text, StringDecoder2.GetString(1580704052));
			}
			text = StringOps.Concat(text, StringOps.ToText(index));
		}
		return text;
	}

	/// <summary>
	/// Matches when id, kind and level agree, the color options have the same name, the second
	/// numeric Properties entries round to the same value, and the first numeric entries agree
	/// after truncation to int. Steps, Path, timestamps and amounts play no part.
	/// </summary>
	public bool IsSameAs(ChainLink other)
	{
		if (Id == other.Id && (object)Kind == (object)other.Kind && ((ColorMatchOption)StringOps.GetMember(Properties, StringDecoder2.GetString(1580696711), 1247572323, true)).GetName() == ((ColorMatchOption)StringOps.GetMember(other.Properties, StringDecoder2.GetString(1580696711), 1247572323, true)).GetName() && MathUtil2.RoundHalfAway(StringOps.GetNumber(Properties, StringDecoder2.GetString(1580717151), 1280549057, true)) == MathUtil2.RoundHalfAway(StringOps.GetNumber(other.Properties, StringDecoder2.GetString(1580717151), 1280549057, true)) && (int)StringOps.GetNumber(Properties, StringDecoder2.GetString(1580698838), 69051697, true) == (int)StringOps.GetNumber(other.Properties, StringDecoder2.GetString(1580698838), 69051697, true) && Level == other.Level)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only this link's length drives the loop, so this works as a prefix test: [1, 2] against [1,
	/// 2, 9] returns true, and an empty list matches anything.
	/// </summary>
	public bool StepsEqual(ChainLink other)
	{
		DynamicArray<int> otherSteps = other.Steps;
		int num = 0;
		DynamicArray<int> steps = Steps;
		while (num < steps.Count)
		{
			int num2 = steps[num];
			int num3 = num;
			if (num2 != otherSteps[num3])
			{
				return false;
			}
			num = num3 + 1;
		}
		return true;
	}

	/// <summary>
	/// Returns -1 for an empty list, which IsNextAfter then treats as the step just before 0.
	/// </summary>
	public int LastStep()
	{
		if (Steps.Count == 0)
		{
			return -1;
		}
		DynamicArray<int> steps = Steps;
		int num = Steps.Count - 1;
		return steps[num];
	}

	/// <summary>
	/// For a relative other, this link precedes it when other's steps are this link's steps plus
	/// one extra element equal to the integer parsed from this link's Path. Example: Steps [1, 4]
	/// with Path "3" precedes [1, 4, 3]. For any other link, other's timestamp must be more than
	/// 5.0 later, so a gap of exactly 5.0 returns false.
	/// </summary>
	public bool Precedes(ChainLink other)
	{
		if (other.IsRelative)
		{
			if (Steps.Count == other.Steps.Count - 1 && StepsEqual(other) && StringOps.ValuesEqual(other.Steps[Steps.Count], TextEscaper.ParseInteger(Path).ValueOrNull()))
			{
				return true;
			}
		}
		else if (other.Timestamp - Timestamp > 5.0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Example: last steps 4 and 3 give true; if other's list is empty (-1), only a last step of 0
	/// matches.
	/// </summary>
	public bool IsNextAfter(ChainLink other)
	{
		int num = LastStep();
		int num2 = other.LastStep();
		return num == num2 + 1;
	}

	/// <summary>
	/// This link's own kind is not checked. A non-Compact other matches on timestamps within a
	/// tolerance of 1.0; a Compact other needs the same id and the same Code.
	/// </summary>
	public bool IsSameRoute(ChainLink other)
	{
		if ((object)other.Kind != (object)MarkerKind2.Compact)
		{
			return PixelMath.AreApproximatelyEqual(other.Timestamp, Timestamp, new OptionalValue<double>(1.0, true));
		}
		if (other.Id == Id)
		{
			return other.Code == Code;
		}
		return false;
	}

	/// <summary>
	/// Two Compact links match when other's Path parses to one less than this link's Path and their
	/// joined steps are equal. Two Extended links match when other's Path sits just before this
	/// link's Path in TextUtilities.Keywords. Any other pairing of kinds returns false.
	/// </summary>
	public bool IsReverseOf(ChainLink other)
	{
		if ((object)Kind == (object)MarkerKind2.Compact && (object)other.Kind == (object)MarkerKind2.Compact)
		{
			OptionalValue<int> parsed = TextEscaper.ParseInteger(other.Path);
			if (StringOps.ValuesEqual(parsed.ValueOrNull(), TextEscaper.ParseInteger(Path).Value - 1) && other.JoinSteps() == JoinSteps())
			{
				return true;
			}
		}
		if ((object)Kind == (object)MarkerKind2.Extended && (object)other.Kind == (object)MarkerKind2.Extended)
		{
			DynamicArray<string> keywords = TextUtilities.Keywords;
			string text = other.Path;
			OptionalValue<int> start = default(OptionalValue<int>);
			int num = keywords.IndexOf(text, start);
			DynamicArray<string> keywords2 = TextUtilities.Keywords;
			string path = Path;
			OptionalValue<int> start2 = default(OptionalValue<int>);
			if (num == keywords2.IndexOf(path, start2) - 1)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Each known id writes the number into the matching field, casting to int for integer fields,
	/// and returns the value unchanged; Properties receives the number itself. Unknown ids go to
	/// the base.
	/// </summary>
	public override double GetDoubleWithFlag(string name, int memberId, double value, bool flag)
	{
		switch (memberId)
		{
		case 389604418:
			// The cast truncates toward zero, so 2.9 stores Level 2.
			Level = (int)value;
			return value;
		case 1175518872:
			Order = (int)value;
			return value;
		case 1054741796:
			Properties = value;
			return value;
		case 166398527:
			Rank = (int)value;
			return value;
		case 847852583:
			Timestamp = (double)value;
			return value;
		case 354434192:
			Amount = (double)value;
			return value;
		case 93357412:
			Id = (int)value;
			return value;
		default:
			return base.GetDoubleWithFlag(name, memberId, value, flag);
		}
	}

	/// <summary>
	/// Covers all sixteen instance fields. StringOps converts the value to the field's type, but
	/// Parent and Kind use direct casts, so a value of another type throws InvalidCastException.
	/// </summary>
	public override object SetObjectWithFlag(string name, int memberId, object value, bool flag)
	{
		switch (memberId)
		{
		case 389604418:
			Level = StringOps.ToInt32(value);
			return value;
		case 1535301501:
			Parent = (ChainLink)value;
			return value;
		case 2127282009:
			// The incoming dynamic object is resolved to an int array rather than cast directly.
			Steps = (DynamicArray<int>)DynamicArray<object>.ResolveObject<int>((IDynamicObject)value);
			return value;
		case 1155919697:
			Path = StringOps.ToText(value);
			return value;
		case 747076287:
			Code = StringOps.ToText(value);
			return value;
		case 841155415:
			Kind = (MarkerKind2)value;
			return value;
		case 1175518872:
			Order = StringOps.ToInt32(value);
			return value;
		case 1054741796:
			Properties = value;
			return value;
		case 804820640:
			Label = StringOps.ToText(value);
			return value;
		case 166398527:
			Rank = StringOps.ToInt32(value);
			return value;
		case 1100297687:
			IsVisible = StringOps.ToBoolean(value);
			return value;
		case 1786004422:
			IsEnabled = StringOps.ToBoolean(value);
			return value;
		case 1898751510:
			IsRelative = StringOps.ToBoolean(value);
			return value;
		case 847852583:
			Timestamp = (double)StringOps.ToDouble(value);
			return value;
		case 354434192:
			Amount = (double)StringOps.ToDouble(value);
			return value;
		case 93357412:
			Id = StringOps.ToInt32(value);
			return value;
		default:
			return base.SetObjectWithFlag(name, memberId, value, flag);
		}
	}

	/// <summary>
	/// Returns the field for a field id, or a TargetMethodBinding for each of the eight ids Invoke
	/// handles, so a caller can fetch a method now and call it later. The nested range checks only
	/// narrow the search; each id reaches exactly one branch.
	/// </summary>
	public override object GetFlags(string name, int memberId, bool flag1, bool flag2, bool flag3)
	{
		if (memberId <= 1072885311)
		{
			if (memberId <= 747076287)
			{
				if (memberId <= 354434192)
				{
					if (memberId == 93357412)
					{
						return Id;
					}
					if (memberId == 166398527)
					{
						return Rank;
					}
					if (memberId == 354434192)
					{
						return Amount;
					}
				}
				else
				{
					switch (memberId)
					{
					case 404804996:
						return new TargetMethodBinding(this, StringDecoder2.GetString(1579434850), 404804996);
					case 389604418:
						return Level;
					case 747076287:
						return Code;
					}
				}
			}
			else
			{
				switch (memberId)
				{
				case 804820640:
					return Label;
				case 835230324:
					return new TargetMethodBinding(this, StringDecoder2.GetString(1579434956), 835230324);
				case 841155415:
					return Kind;
				case 847852583:
					return Timestamp;
				case 1054741796:
					return Properties;
				case 1072885311:
					return new TargetMethodBinding(this, StringDecoder2.GetString(1579537137), 1072885311);
				}
			}
		}
		else if (memberId <= 1478478158)
		{
			if (memberId <= 1175518872)
			{
				switch (memberId)
				{
				case 1100297687:
					return IsVisible;
				case 1155919697:
					return Path;
				case 1175518872:
					return Order;
				}
			}
			else
			{
				switch (memberId)
				{
				case 1201175275:
					return new TargetMethodBinding(this, StringDecoder2.GetString(1579434778), 1201175275);
				case 1253221841:
					return new TargetMethodBinding(this, StringDecoder2.GetString(1579434967), 1253221841);
				case 1255001304:
					return new TargetMethodBinding(this, StringDecoder2.GetString(1579434861), 1255001304);
				case 1478478158:
					return new TargetMethodBinding(this, StringDecoder2.GetString(1579434789), 1478478158);
				}
			}
		}
		else if (memberId <= 1898751510)
		{
			switch (memberId)
			{
			case 1535301501:
				return Parent;
			case 1786004422:
				return IsEnabled;
			case 1898751510:
				return IsRelative;
			}
		}
		else
		{
			switch (memberId)
			{
			case 2070922530:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579434767), 2070922530);
			case 2127282009:
				return Steps;
			}
		}
		return base.GetFlags(name, memberId, flag1, flag2, flag3);
	}

	public override double GetNumberWithFlags(string name, int memberId, bool flag1, bool flag2)
	{
		if (memberId <= 354434192)
		{
			if (memberId == 93357412)
			{
				return Id;
			}
			if (memberId == 166398527)
			{
				return Rank;
			}
			if (memberId == 354434192)
			{
				return Amount;
			}
		}
		else
		{
			switch (memberId)
			{
			case 389604418:
				return Level;
			case 847852583:
				return Timestamp;
			case 1054741796:
				return StringOps.ToDouble(Properties);
			case 1175518872:
				return Order;
			}
		}
		return base.GetNumberWithFlags(name, memberId, flag1, flag2);
	}

	/// <summary>
	/// Methods that compare against another link cast args[0] to ChainLink; JoinSteps and LastStep
	/// ignore args, and every result comes back boxed as object.
	/// </summary>
	public override object Invoke(string name, int memberId, object[] args)
	{
		if (memberId <= 1201175275)
		{
			if (memberId <= 835230324)
			{
				if (memberId == 404804996)
				{
					return IsSameRoute((ChainLink)args[0]);
				}
				if (memberId == 835230324)
				{
					return StepsEqual((ChainLink)args[0]);
				}
			}
			else
			{
				switch (memberId)
				{
				case 1072885311:
					return IsSameAs((ChainLink)args[0]);
				case 1201175275:
					return Precedes((ChainLink)args[0]);
				}
			}
		}
		else if (memberId <= 1478478158)
		{
			switch (memberId)
			{
			case 1253221841:
				return JoinSteps();
			case 1255001304:
				return IsReverseOf((ChainLink)args[0]);
			case 1478478158:
				return LastStep();
			}
		}
		else
		{
			switch (memberId)
			{
			case 2070922530:
				return IsNextAfter((ChainLink)args[0]);
			default:
				return base.Invoke(name, memberId, args);
			}
		}
		return base.Invoke(name, memberId, args);
	}

	/// <summary>
	/// Appends sixteen member names, then passes the list on to the base.
	/// </summary>
	public override void SetHandler(DynamicArray<string> names)
	{
		names.Add(StringDecoder2.GetString(1580928003));
		names.Add(StringDecoder2.GetString(1579435006));
		names.Add(StringDecoder2.GetString(1579434889));
		names.Add(StringDecoder2.GetString(1580725621));
		names.Add(StringDecoder2.GetString(1579434906));
		names.Add(StringDecoder2.GetString(1580949597));
		names.Add(StringDecoder2.GetString(1579434919));
		names.Add(StringDecoder2.GetString(1579434934));
		names.Add(StringDecoder2.GetString(1579434566));
		names.Add(StringDecoder2.GetString(1579434607));
		names.Add(StringDecoder2.GetString(1579434618));
		names.Add(StringDecoder2.GetString(1579447999));
		names.Add(StringDecoder2.GetString(1579434506));
		names.Add(StringDecoder2.GetString(1581166661));
		names.Add(StringDecoder2.GetString(1579434513));
		names.Add(StringDecoder2.GetString(1580486998));
		base.SetHandler(names);
	}
}

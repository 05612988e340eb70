/*
 * Describes a tab stop by justification, leader and a target ScaledValue, and lists these as three
 * name-value pairs in that order, with no rules. Both enums start at NullValue, which remains when
 * no code or an unmapped code is given.
 */
using System.Collections.Generic;
using System.ComponentModel;

internal sealed class TabStopProperties : IStyleCatalog
{
	internal enum WtabJCValue
	{
		[Description("clear")]
		Clear,
		[Description("left")]
		Left,
		[Description("center")]
		Center,
		[Description("right")]
		Right,
		[Description("decimal")]
		Decimal,
		[Description("bar")]
		Bar,
		[Description("list")]
		List,
		[Description("null value")]
		NullValue
	}

	internal enum WtabTLCValue
	{
		[Description("none")]
		None,
		[Description("dot")]
		Dot,
		[Description("hyphen")]
		Hyphen,
		[Description("underscore")]
		Underscore,
		[Description("heavy")]
		Heavy,
		[Description("middleDot")]
		Middle_dot,
		[Description("null value")]
		NullValue
	}

	private ScaledValue target;

	private WtabJCValue justification = WtabJCValue.NullValue;

	private WtabTLCValue leader = WtabTLCValue.NullValue;

	internal TabStopProperties()
	{
	}

	/// <summary>
	/// Justification codes 0 to 5 map in declaration order but skip Clear, so 0 is Left and Clear
	/// is never produced here; leader codes 0 to 5 map to None through Middle_dot, and any other
	/// code leaves NullValue.
	/// </summary>
	internal TabStopProperties(byte justificationCode, byte leaderCode)
	{
		switch (justificationCode)
		{
		case 0:
			justification = WtabJCValue.Left;
			break;
		case 1:
			justification = WtabJCValue.Center;
			break;
		case 2:
			justification = WtabJCValue.Right;
			break;
		case 3:
			justification = WtabJCValue.Decimal;
			break;
		case 4:
			justification = WtabJCValue.Bar;
			break;
		case 5:
			justification = WtabJCValue.List;
			break;
		}
		switch (leaderCode)
		{
		case 0:
			leader = WtabTLCValue.None;
			break;
		case 1:
			leader = WtabTLCValue.Dot;
			break;
		case 2:
			leader = WtabTLCValue.Hyphen;
			break;
		case 3:
			leader = WtabTLCValue.Underscore;
			break;
		case 4:
			leader = WtabTLCValue.Heavy;
			break;
		case 5:
			leader = WtabTLCValue.Middle_dot;
			break;
		}
	}

	public WtabJCValue GetJustification()
	{
		return justification;
	}

	public void SetJustification(WtabJCValue value)
	{
		justification = value;
	}

	public ScaledValue GetTarget()
	{
		return target;
	}

	public void SetTarget(ScaledValue value)
	{
		target = value;
	}

	public NameValuePair2[] GetSheets()
	{
		List<NameValuePair2> list = new List<NameValuePair2>();
		// Justification and leader go through FromEnum with their own enum types; the target is
		// cast to IValueHolder.
		list.Add(NameValuePair2.FromEnum<WtabJCValue>(StringTable5.Lookup(-844727135), justification));
		list.Add(NameValuePair2.FromEnum<WtabTLCValue>(StringTable5.Lookup(-844727196), leader));
		list.Add(new NameValuePair2(StringTable5.Lookup(-844725024), (IValueHolder)target));
		return list.ToArray();
	}

	public ChildNode2[] GetRules()
	{
		// An empty array, not null.
		return new ChildNode2[0];
	}
}

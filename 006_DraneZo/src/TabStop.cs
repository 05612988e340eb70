/*
 * Holds a tab stop's justification, leader and position, and exposes them as descriptor entries
 * named "jc", "tlc" and "val". The byte constructor maps codes 0 to 5 onto the two enums, and any
 * unmatched code leaves the NullValue default in place. The link entries are always an empty
 * array.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

internal sealed class TabStop : IResources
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
		/// <summary>
		/// NullValue marks an unset value; it is both the field default and the result of an
		/// unmapped code.
		/// </summary>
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

	private AbsolutePosition position;

	private WtabJCValue justification = WtabJCValue.NullValue;

	private WtabTLCValue leader = WtabTLCValue.NullValue;

	internal TabStop()
	{
	}

	internal TabStop(byte justificationCode, byte leaderCode)
	{
		// Code 0 maps to Left, not Clear, so Clear cannot be reached from a byte code; for
		// example, code 3 gives Decimal and code 9 stays NullValue.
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
		// Leader codes follow the enum order starting at None, so code 5 gives Middle_dot.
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

	/// <summary>
	/// Despite their names, the shading accessors read and write the position that BuildEntries
	/// emits as "val".
	/// </summary>
	public AbsolutePosition GetShading()
	{
		return position;
	}

	public void SetShading(AbsolutePosition value)
	{
		position = value;
	}

	public ItemDescriptor2[] BuildEntries()
	{
		List<ItemDescriptor2> list = new List<ItemDescriptor2>();
		list.Add(ItemDescriptor2.CreateDescribed<WtabJCValue>("jc", justification));
		list.Add(ItemDescriptor2.CreateDescribed<WtabTLCValue>("tlc", leader));
		// The position is cast to IIdentified2, so a non-null position that does not implement it
		// throws here, while a null position passes through.
		list.Add(new ItemDescriptor2("val", (IIdentified2)position));
		return list.ToArray();
	}

	public ItemDescriptor4[] BuildLinkEntries()
	{
		return new ItemDescriptor4[0];
	}
}

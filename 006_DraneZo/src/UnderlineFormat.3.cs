/*
 * Represents an underline setting as one of the WunderlineValues styles, built from a numeric code
 * and turned into text attributes for output. The constructor maps 18 byte codes to styles. Any
 * other code leaves the field at its default, Single, because that is the enum's first member.
 * BuildAttributes always emits the style attribute and adds a second attribute only when
 * extraValue is non-null. No child nodes are produced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

internal sealed class UnderlineFormat : ElementBase5
{
	/// <summary>
	/// The Description strings give each member's text form. NullValue is the only member that no
	/// constructor code maps to.
	/// </summary>
	internal enum WunderlineValues
	{
		[Description("single")]
		Single,
		[Description("words")]
		Words,
		[Description("double")]
		Double,
		[Description("thick")]
		Thick,
		[Description("dotted")]
		Dotted,
		[Description("dottedHeavy")]
		Dotted_heavy,
		[Description("dash")]
		Dash,
		[Description("dashedHeavy")]
		Dashed_heavy,
		[Description("dashLong")]
		Dash_long,
		[Description("dashLongHeavy")]
		Dash_long_heavy,
		[Description("dotDash")]
		Dot_dash,
		[Description("dashDotHeavy")]
		Dash_dot_heavy,
		[Description("dotDotDash")]
		Dot_dot_dash,
		[Description("dashDotDotHeavy")]
		Dash_dot_dot_heavy,
		[Description("wave")]
		Wave,
		[Description("wavyHeavy")]
		Wavy_heavy,
		[Description("wavyDouble")]
		Wavy_double,
		[Description("none")]
		None,
		[Description("null value")]
		NullValue
	}

	private WunderlineValues underlineStyle;

	private ExtraData extraValue;

	internal UnderlineFormat(byte code)
	{
		// The codes are not contiguous: 5, 8, 12 to 19 and others have no case. For example, code
		// 5 leaves the style at Single, the same as code 1.
		switch (code)
		{
		case 0:
			underlineStyle = WunderlineValues.None;
			break;
		case 1:
			underlineStyle = WunderlineValues.Single;
			break;
		case 2:
			underlineStyle = WunderlineValues.Words;
			break;
		case 3:
			underlineStyle = WunderlineValues.Double;
			break;
		case 4:
			underlineStyle = WunderlineValues.Dotted;
			break;
		case 6:
			underlineStyle = WunderlineValues.Thick;
			break;
		case 7:
			underlineStyle = WunderlineValues.Dash;
			break;
		case 9:
			underlineStyle = WunderlineValues.Dot_dash;
			break;
		case 10:
			underlineStyle = WunderlineValues.Dot_dot_dash;
			break;
		case 11:
			underlineStyle = WunderlineValues.Wave;
			break;
		case 20:
			underlineStyle = WunderlineValues.Dotted_heavy;
			break;
		case 23:
			underlineStyle = WunderlineValues.Dashed_heavy;
			break;
		case 25:
			underlineStyle = WunderlineValues.Dash_dot_heavy;
			break;
		case 26:
			underlineStyle = WunderlineValues.Dash_dot_dot_heavy;
			break;
		case 27:
			underlineStyle = WunderlineValues.Wavy_heavy;
			break;
		case 39:
			underlineStyle = WunderlineValues.Dash_long;
			break;
		case 43:
			underlineStyle = WunderlineValues.Wavy_double;
			break;
		case 55:
			underlineStyle = WunderlineValues.Dash_long_heavy;
			break;
		}
	}

	public WunderlineValues GetUnderlineStyle()
	{
		return underlineStyle;
	}

	public void SetUnderlineStyle(WunderlineValues style)
	{
		underlineStyle = style;
	}

	public TextAttribute[] BuildAttributes()
	{
		List<TextAttribute> attributes = new List<TextAttribute>();
		// The style attribute is added unconditionally, so the returned array has one or two
		// entries.
		attributes.Add(TextAttribute.akaz<WunderlineValues>(StringTable.bjbg(391543338), underlineStyle));
		if (extraValue != null)
		{
			attributes.Add(new TextAttribute(StringTable.bjbg(391543495), extraValue.ToString()));
		}
		return attributes.ToArray();
	}

	public ChildNode[] BuildChildren()
	{
		// Always empty, because this element has no child nodes.
		return new ChildNode[0];
	}
}

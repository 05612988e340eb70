/// <summary>
/// Holds an underline style and an optional color, built from a numeric byte code and exposed as
/// name/value pairs through IStyleCatalog. The constructor maps each recognised code to an enum
/// member, GetUnderline and SetUnderline read and replace that value, and GetSheets emits the
/// underline pair, followed by a color pair when a color is present. GetRules contributes no child
/// nodes.
/// </summary>
internal sealed class UnderlineFormat : IStyleCatalog
{
	/// <summary>
	/// Each Description attribute holds the text form of its member, which may differ in spelling
	/// from the member name, such as "dashedHeavy" for Dashed_heavy.
	/// </summary>
	internal enum WunderlineValues
	{
		[System.ComponentModel.Description("single")]
		Single,
		[System.ComponentModel.Description("words")]
		Words,
		[System.ComponentModel.Description("double")]
		Double,
		[System.ComponentModel.Description("thick")]
		Thick,
		[System.ComponentModel.Description("dotted")]
		Dotted,
		[System.ComponentModel.Description("dottedHeavy")]
		Dotted_heavy,
		[System.ComponentModel.Description("dash")]
		Dash,
		[System.ComponentModel.Description("dashedHeavy")]
		Dashed_heavy,
		[System.ComponentModel.Description("dashLong")]
		Dash_long,
		[System.ComponentModel.Description("dashLongHeavy")]
		Dash_long_heavy,
		[System.ComponentModel.Description("dotDash")]
		Dot_dash,
		[System.ComponentModel.Description("dashDotHeavy")]
		Dash_dot_heavy,
		[System.ComponentModel.Description("dotDotDash")]
		Dot_dot_dash,
		[System.ComponentModel.Description("dashDotDotHeavy")]
		Dash_dot_dot_heavy,
		[System.ComponentModel.Description("wave")]
		Wave,
		[System.ComponentModel.Description("wavyHeavy")]
		Wavy_heavy,
		[System.ComponentModel.Description("wavyDouble")]
		Wavy_double,
		[System.ComponentModel.Description("none")]
		None,
		[System.ComponentModel.Description("null value")]
		NullValue
	}

	private WunderlineValues underline;

	private ColorProperty color;

	internal UnderlineFormat(byte code)
	{
		// A code with no case, such as 5, 8 or 12, leaves underline at its zero value, which is
		// Single, the first enum member, not None.
		switch (code)
		{
		case 0:
			underline = WunderlineValues.None;
			break;
		case 1:
			underline = WunderlineValues.Single;
			break;
		case 2:
			underline = WunderlineValues.Words;
			break;
		case 3:
			underline = WunderlineValues.Double;
			break;
		case 4:
			underline = WunderlineValues.Dotted;
			break;
		case 6:
			underline = WunderlineValues.Thick;
			break;
		case 7:
			underline = WunderlineValues.Dash;
			break;
		case 9:
			underline = WunderlineValues.Dot_dash;
			break;
		case 10:
			underline = WunderlineValues.Dot_dot_dash;
			break;
		case 11:
			underline = WunderlineValues.Wave;
			break;
		case 20:
			underline = WunderlineValues.Dotted_heavy;
			break;
		case 23:
			underline = WunderlineValues.Dashed_heavy;
			break;
		case 25:
			underline = WunderlineValues.Dash_dot_heavy;
			break;
		case 26:
			underline = WunderlineValues.Dash_dot_dot_heavy;
			break;
		case 27:
			underline = WunderlineValues.Wavy_heavy;
			break;
		case 39:
			underline = WunderlineValues.Dash_long;
			break;
		case 55:
			underline = WunderlineValues.Dash_long_heavy;
			break;
		case 43:
			underline = WunderlineValues.Wavy_double;
			break;
		}
	}

	public WunderlineValues GetUnderline()
	{
		return this.underline;
	}

	/// <summary>
	/// Any member is stored as given, NullValue included, with no check.
	/// </summary>
	public void SetUnderline(WunderlineValues value)
	{
		underline = value;
	}

	/// <summary>
	/// Builds a new list on each call; the underline pair always comes first and passes the enum
	/// value itself to NameValuePair2.Create rather than a string.
	/// </summary>
	public NameValuePair2[] GetSheets()
	{
		System.Collections.Generic.List<NameValuePair2> list = new System.Collections.Generic.List<NameValuePair2>();
		list.Add(NameValuePair2.Create(StringTable5.Lookup(-844727135), underline));
		// The color pair is added only when a color is set, and it uses the color's own ToString
		// text.
		if (color != null)
		{
			list.Add(new NameValuePair2(StringTable5.Lookup(-844726828), color.ToString()));
		}
		return list.ToArray();
	}

	public ChildNode2[] GetRules()
	{
		// A new empty array is returned on each call, so this format never contributes child
		// nodes.
		return new ChildNode2[0];
	}
}

/*
 * Stores heading and body style, font and color settings, a spacing value and an export format,
 * each behind plain get/set pairs, and exposes them as named property entries through
 * IGlyphTables.
 */
#pragma warning disable
#pragma warning restore CS1591

using System.Collections.Generic;

internal sealed partial class ReportSettings : IGlyphTables
{
	private Coordinate2 headingStyle;
	
	private CounterHolder headingFont;
	
	private BooleanFlag2 headingColor;
	
	private Coordinate2 bodyStyle;
	
	private CounterHolder bodyFont;
	
	private BooleanFlag2 bodyColor;
	
	private IntegerValue7 spacing;
	
	/// <summary>
	/// The only field given an initial value; the others keep their default until set.
	/// </summary>
	private ReportSettings.ExportFormat format = ReportSettings.ExportFormat.Default;
	
	internal Coordinate2 GetHeadingStyle()
	{
		return headingStyle;
	}
	
	internal void SetHeadingStyle(Coordinate2 value)
	{
		headingStyle = value;
	}
	
	internal CounterHolder GetHeadingFont()
	{
		return headingFont;
	}
	
	internal void SetHeadingFont(CounterHolder value)
	{
		headingFont = value;
	}
	
	internal BooleanFlag2 GetHeadingColor()
	{
		return headingColor;
	}
	
	internal void SetHeadingColor(BooleanFlag2 value)
	{
		headingColor = value;
	}
	
	internal Coordinate2 GetBodyStyle()
	{
		return bodyStyle;
	}
	
	internal void SetBodyStyle(Coordinate2 value)
	{
		bodyStyle = value;
	}
	
	internal CounterHolder GetBodyFont()
	{
		return bodyFont;
	}
	
	internal void SetBodyFont(CounterHolder value)
	{
		bodyFont = value;
	}
	
	internal BooleanFlag2 GetBodyColor()
	{
		return bodyColor;
	}
	
	internal void SetBodyColor(BooleanFlag2 value)
	{
		bodyColor = value;
	}
	
	internal IntegerValue7 GetSpacing()
	{
		return spacing;
	}
	
	internal void SetSpacing(IntegerValue7 value)
	{
		spacing = value;
	}
	
	internal ReportSettings.ExportFormat GetFormat()
	{
		return format;
	}
	
	internal void SetFormat(ReportSettings.ExportFormat value)
	{
		format = value;
	}
	
	/// <summary>
	/// Builds eight entries in fixed order: heading style, font and color, then body style, font
	/// and color, then spacing and format. Fields are passed as they are, so unset ones appear with
	/// their default values; the format is passed through ModeNames.GetName.
	/// </summary>
	public PropertyEntry2[] GetTablesA()
	{
		// When the current mode is Alternate, the font, color and format entries take a second set
		// of names; the style and spacing names stay the same.
		bool flag = ModeSelector.GetInstance().GetMode() == ModeSelector.ConfigKey.Alternate;
		return new System.Collections.Generic.List<PropertyEntry2>
		{
			new PropertyEntry2(StringDecoder2.GetString(1580674625), headingStyle),
			new PropertyEntry2(flag ? StringDecoder2.GetString(1580674578) : StringDecoder2.GetString(1580674561), headingFont),
			new PropertyEntry2(flag ? StringDecoder2.GetString(1580674759) : StringDecoder2.GetString(1580674620), headingColor),
			new PropertyEntry2(StringDecoder2.GetString(1580716898), bodyStyle),
			new PropertyEntry2(flag ? StringDecoder2.GetString(1580674809) : StringDecoder2.GetString(1580674799), bodyFont),
			new PropertyEntry2(flag ? StringDecoder2.GetString(1580674704) : StringDecoder2.GetString(1580674696), bodyColor),
			new PropertyEntry2(StringDecoder2.GetString(1580697464), spacing),
			new PropertyEntry2(flag ? StringDecoder2.GetString(1580673353) : StringDecoder2.GetString(1580674745), ModeNames.GetName(format))
		}.ToArray();
	}
	
	/// <summary>
	/// Returns a new empty array on each call.
	/// </summary>
	public ConfigNode2[] GetTablesB()
	{
		return new ConfigNode2[0];
	}
}

/// <summary>
/// Holds seven drawing attributes as plain fields: border color and style, fill color, dash
/// pattern, line cap, line join and opacity. It lists them as named property entries.
/// </summary>
internal sealed class TextAttributes : IGlyphTables
{
	private IntegerValue7 borderColor;

	private Coordinate2 borderStyle;

	private IntegerValue7 fillColor;

	private Coordinate2 dashPattern;

	private Coordinate2 lineCap;

	private Coordinate2 lineJoin;

	private Coordinate2 opacity;

	internal IntegerValue7 GetBorderColor()
	{
		return borderColor;
	}

	internal void SetBorderColor(IntegerValue7 value)
	{
		borderColor = value;
	}

	internal Coordinate2 GetBorderStyle()
	{
		return borderStyle;
	}

	internal void SetBorderStyle(Coordinate2 value)
	{
		borderStyle = value;
	}

	internal IntegerValue7 GetFillColor()
	{
		return fillColor;
	}

	internal void SetFillColor(IntegerValue7 value)
	{
		fillColor = value;
	}

	internal Coordinate2 GetDashPattern()
	{
		return dashPattern;
	}

	internal void SetDashPattern(Coordinate2 value)
	{
		dashPattern = value;
	}

	internal Coordinate2 GetLineCap()
	{
		return lineCap;
	}

	internal void SetLineCap(Coordinate2 value)
	{
		lineCap = value;
	}

	internal Coordinate2 GetLineJoin()
	{
		return lineJoin;
	}

	internal void SetLineJoin(Coordinate2 value)
	{
		lineJoin = value;
	}

	internal Coordinate2 GetOpacity()
	{
		return opacity;
	}

	internal void SetOpacity(Coordinate2 value)
	{
		opacity = value;
	}

	/// <summary>
	/// Builds one entry per field in a fixed order, seven in all, whether or not the field was set;
	/// an unset field is passed in as null.
	/// </summary>
	public PropertyEntry2[] GetTablesA()
	{
		System.Collections.Generic.List<PropertyEntry2> list = new System.Collections.Generic.List<PropertyEntry2>();
		list.Add(new PropertyEntry2(StringDecoder2.GetString(1580697898), borderColor));
		list.Add(new PropertyEntry2(StringDecoder2.GetString(1580719903), borderStyle));
		list.Add(new PropertyEntry2(StringDecoder2.GetString(1580719880), fillColor));
		list.Add(new PropertyEntry2(StringDecoder2.GetString(1580725851), dashPattern));
		list.Add(new PropertyEntry2(StringDecoder2.GetString(1580671331), lineCap));
		list.Add(new PropertyEntry2(StringDecoder2.GetString(1580671350), lineJoin));
		list.Add(new PropertyEntry2(StringDecoder2.GetString(1580671237), opacity));
		return list.ToArray();
	}

	/// <summary>
	/// Returns an empty array every time, so this type contributes only the flat entries from
	/// GetTablesA.
	/// </summary>
	public ConfigNode2[] GetTablesB()
	{
		return new ConfigNode2[0];
	}
}

/// <summary>
/// Property bag for one component: a name, a start point, an end point, a normal and an inverted
/// flag component, and style info, each set and read through its own get/set pair. GetTablesA turns
/// the six values into display entries, with converter classes supplying the text for the points
/// and the style, and each flag component supplying its own display text. GetTablesB has no nested
/// nodes to report, so it yields an empty array.
/// </summary>
internal sealed class ComponentInfo : IGlyphTables
{
	public ComponentInfo()
	{
	}

	internal string GetName()
	{
		return this.name;
	}

	internal void SetName(string value)
	{
		this.name = value;
	}

	internal StartPoint GetFirstValue()
	{
		return this.firstValue;
	}

	internal void SetFirstValue(StartPoint value)
	{
		this.firstValue = value;
	}

	internal EndPoint GetSecondValue()
	{
		return this.secondValue;
	}

	internal void SetSecondValue(EndPoint value)
	{
		this.secondValue = value;
	}

	internal FlaggedComponent GetNormalFlags()
	{
		return this.normalFlags;
	}

	internal void SetNormalFlags(FlaggedComponent value)
	{
		this.normalFlags = value;
	}

	internal FlaggedComponent GetInvertedFlags()
	{
		return this.invertedFlags;
	}

	internal void SetInvertedFlags(FlaggedComponent value)
	{
		this.invertedFlags = value;
	}

	internal StyleInfo GetStyleInfo()
	{
		return this.styleInfo;
	}

	internal void SetStyleInfo(StyleInfo value)
	{
		this.styleInfo = value;
	}

	/// <summary>
	/// Entries come in a fixed order: name, start point, end point, normal flags, inverted flags,
	/// style. Each has an empty first argument and the same trailing string. If SetName was never
	/// called, the name entry receives null.
	/// </summary>
	public PropertyEntry2[] GetTablesA()
	{
		return new PropertyEntry2[]
		{
			new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580378549), this.name, StringDecoder2.GetString(1580717596)),
			new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580275457), ModeConverter9.GetModeName(this.firstValue), StringDecoder2.GetString(1580717596)),
			new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580275473), KeywordConverter3.ToKeyword(this.secondValue), StringDecoder2.GetString(1580717596)),
			new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580275492), this.normalFlags.GetDisplayText(), StringDecoder2.GetString(1580717596)),
			new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580672082), this.invertedFlags.GetDisplayText(), StringDecoder2.GetString(1580717596)),
			new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580275509), EnumStringConverter.ToName(this.styleInfo), StringDecoder2.GetString(1580717596))
		};
	}

	/// <summary>
	/// A new empty array is returned on every call.
	/// </summary>
	public ConfigNode2[] GetTablesB()
	{
		return new ConfigNode2[0];
	}

	private string name;

	private StartPoint firstValue;

	private EndPoint secondValue;

	private StyleInfo styleInfo;

	/// <summary>
	/// The two flag components differ only in their constructor argument: false here and true for
	/// the inverted set. A fresh ComponentInfo therefore starts with distinct defaults.
	/// </summary>
	private FlaggedComponent normalFlags = new FlaggedComponent(false);

	private FlaggedComponent invertedFlags = new FlaggedComponent(true);
}

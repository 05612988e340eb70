/// <summary>
/// Mutable holder that pairs a ConfigMode face value with family and style names and a FontMetrics
/// value. The parameterless constructor sets metrics to default(FontMetrics) and leaves both names
/// null. The three-argument constructor chains to it, then stores the face and the two names.
/// </summary>
internal sealed class FontDescriptor
{
	private ConfigMode fontFace;

	private string familyName;

	private string styleName;

	private FontMetrics metrics;

	public FontDescriptor()
	{
		SetMetrics(default(FontMetrics));
	}

	public FontDescriptor(ConfigMode loadoptions, string firstTableName, string readTables)
		: this()
	{
		SetFontFace(loadoptions);
		SetFamilyName(firstTableName);
		SetStyleName(readTables);
	}

	public ConfigMode GetFontFace()
	{
		return fontFace;
	}

	public void SetFontFace(ConfigMode value)
	{
		fontFace = value;
	}

	public string GetFamilyName()
	{
		return familyName;
	}

	public void SetFamilyName(string value)
	{
		familyName = value;
	}

	public string GetStyleName()
	{
		return styleName;
	}

	public void SetStyleName(string value)
	{
		styleName = value;
	}

	public FontMetrics GetMetrics()
	{
		return metrics;
	}

	public void SetMetrics(FontMetrics value)
	{
		metrics = value;
	}
}

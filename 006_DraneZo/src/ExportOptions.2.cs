/// <summary>
/// Holds an export target, title, subtitle and output format. The parameterless constructor sets
/// the format to the enum's default. The three-argument constructor chains to it and then assigns
/// the other three fields.
/// </summary>
internal sealed class ExportOptions
{
	private CoreValue target;

	private string title;

	private string subtitle;

	private OutputFormat2 format;

	public ExportOptions()
	{
		SetFormat(default(OutputFormat2));
	}

	public ExportOptions(CoreValue target, string title, string subtitle)
		: this()
	{
		SetTarget(target);
		SetTitle(title);
		SetSubtitle(subtitle);
	}

	public CoreValue GetTarget()
	{
		return target;
	}

	public void SetTarget(CoreValue value)
	{
		target = value;
	}

	public string GetTitle()
	{
		return title;
	}

	public void SetTitle(string value)
	{
		title = value;
	}

	public string GetSubtitle()
	{
		return subtitle;
	}

	public void SetSubtitle(string value)
	{
		subtitle = value;
	}

	public OutputFormat2 GetFormat()
	{
		return format;
	}

	public void SetFormat(OutputFormat2 value)
	{
		format = value;
	}
}

/// <summary>
/// Stores a source string and a fallback string. Each getter turns a stored null into an empty
/// string, so readers never see null. GetColor ignores its argument and returns ArgbColor.Empty
/// when the fallback is empty; otherwise it parses the fallback through FontFactory.ParseColor.
/// CreateCopy copies both strings through these getters before CopyProperties copies the base
/// state.
/// </summary>
internal sealed class FontFallbackRule : FontRuleBase
{
	private string fallback;

	private string source;

	protected override ArgbColor GetColor(IElementFactory2 a)
	{
		if (GetFallback().Length == 0)
		{
			return ArgbColor.Empty;
		}
		return FontFactory.ParseColor(GetFallback());
	}

	public override IContainerNode CreateCopy()
	{
		FontFallbackRule obj = new FontFallbackRule();
		obj.SetSource(GetSource());
		obj.SetFallback(GetFallback());
		CopyProperties(obj);
		return obj;
	}

	public string GetSource()
	{
		if (source == null)
		{
			source = string.Empty;
		}
		return source;
	}

	public void SetSource(string a)
	{
		source = a;
	}

	public string GetFallback()
	{
		if (fallback == null)
		{
			fallback = string.Empty;
		}
		return fallback;
	}

	public void SetFallback(string a)
	{
		fallback = a;
	}
}

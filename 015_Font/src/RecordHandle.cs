/// <summary>
/// Wraps a FontDescriptor. Primary, Label and Title read and write its font face, family name and
/// style name. SetSession swaps in another descriptor for all later calls, and CreateView builds a
/// new ServiceClient and QueryBuilder around the current descriptor on each call.
/// </summary>
internal sealed class RecordHandle
{
	private FontDescriptor session;

	public RecordHandle()
	{
		this.SetSession(new FontDescriptor());
	}

	public RecordHandle(ConfigMode primary, string label, string title)
	{
		SetSession(new FontDescriptor(primary, label, title));
	}

	public ConfigMode GetPrimary()
	{
		return GetSession().GetFontFace();
	}

	public void SetPrimary(ConfigMode value)
	{
		this.GetSession().SetFontFace(value);
	}

	public string GetLabel()
	{
		return GetSession().GetFamilyName();
	}

	public void SetLabel(string value)
	{
		this.GetSession().SetFamilyName(value);
	}

	public string GetTitle()
	{
		return GetSession().GetStyleName();
	}

	public void SetTitle(string value)
	{
		this.GetSession().SetStyleName(value);
	}

	public FontDescriptor GetSession()
	{
		return this.session;
	}

	public void SetSession(FontDescriptor value)
	{
		this.session = value;
	}

	public QueryBuilder CreateView()
	{
		return new QueryBuilder(new ServiceClient(this.GetSession()));
	}
}

/// <summary>
/// Binds HtmlLocation to scripts with two read-only properties: its mode as an unsigned 16-bit
/// number, and its host node wrapped through ValueConverter, or null when there is none.
/// </summary>
internal sealed class UrlBinder : BindingBase<HtmlLocation>
{
	public override string ElementName
	{
		get { return StringTable.GetString(-74618711); }
	}

	public override string ElementNamespace
	{
		get { return StringTable.GetString(-74624307); }
	}

	protected override void DefineMappings(BindingContext<HtmlLocation>.PropertyBuilder desc)
	{
		desc.AddProperty(StringTable.GetString(-74617988), ValueKind.ReadOnly, a => CreateValue((object)(ushort)a.Mode), null);
		desc.AddProperty(StringTable.GetString(-74641742), ValueKind.ReadOnly, GetHost, null);
	}

	private BindingValue GetHost(HtmlLocation location)
	{
		DomNode2 host = location.Host;
		if (host == null)
		{
			return null;
		}
		return ValueConverter.FromObject(host, GetContext()).ToBindingValue();
	}
}

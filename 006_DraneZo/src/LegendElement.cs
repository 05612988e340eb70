/// <summary>
/// Script-visible legend element exposing accessKey and align as string properties that read and
/// write attributes, with empty string as the read default.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("HTMLLegendElement")]
[Scope(ElementKind.Interface)]
internal sealed class LegendElement : DomElement
{
	[Tag("accessKey")]
	public string AccessKey
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.aite, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.aite, value);
		}
	}

	[Tag("align")]
	public string Align
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.aito, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.aito, value);
		}
	}
}

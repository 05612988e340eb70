[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("HTMLModElement")]
[ComVisible(CompatibilityLevel.Standard)]
internal sealed class ModElement : LinkElement
{
	[DomName("cite")]
	public string Cite
	{
		get
		{
			// Reads pass string.Empty as the default for a missing attribute.
			return GetAttribute(ElementNames.Attributes.Cite, string.Empty);
		}
		set
		{
			SetAttribute(ElementNames.Attributes.Cite, value);
		}
	}

	[DomName("dateTime")]
	public string DateTime
	{
		get
		{
			// The value is kept as text and is not parsed or checked here.
			return GetAttribute(ElementNames.Attributes.DateTime, string.Empty);
		}
		set
		{
			SetAttribute(ElementNames.Attributes.DateTime, value);
		}
	}
}

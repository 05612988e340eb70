/*
 * Script-visible DOM wrapper for an HTML legend element that exposes accessKey and align as string
 * properties kept in the element's style value storage, with an empty string as the read default.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("HTMLLegendElement")]
[Priority(PriorityLevel.nmo)]
internal sealed class LegendElement : HtmlElement
{
	[DomName("accessKey")]
	public string AccessKey
	{
		get
		{
			return GetStyleValue(AttributeNames.nmp.disv, string.Empty);
		}
		set
		{
			SetStyleValue(AttributeNames.nmp.disv, value);
		}
	}

	[DomName("align")]
	public string Align
	{
		get
		{
			return GetStyleValue(AttributeNames.nmp.ditf, string.Empty);
		}
		set
		{
			SetStyleValue(AttributeNames.nmp.ditf, value);
		}
	}
}

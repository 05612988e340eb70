/*
 * Script-visible HTML paragraph element whose align property reads and writes the align attribute,
 * with an empty-string default.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("HTMLParagraphElement")]
[Priority(PriorityLevel.High)]
internal sealed class HtmlParagraphElement : HtmlElement
{
	[DomName("align")]
	public string Align
	{
		get
		{
			return GetStyleValue(AttributeNames.Html.Align, string.Empty);
		}
		set
		{
			SetStyleValue(AttributeNames.Html.Align, value);
		}
	}
}

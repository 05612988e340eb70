/*
 * Exposes the script-visible align property of HTMLParagraphElement; reads and writes go through
 * the gzl base with one Schema key, and string.Empty is the getter's second argument.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[WebIdl]
[JsName("HTMLParagraphElement")]
[InterfaceVersion((VersionKind)1)]
internal sealed class ParagraphElement : gzl
{
	[JsName("align")]
	public string Align
	{
		get
		{
			return cdwa(Schema.dfq.bill, string.Empty);
		}
		set
		{
			cdwc(Schema.dfq.bill, value);
		}
	}
}

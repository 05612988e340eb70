/*
 * A sealed HtmlElement exposed to script under the DOM name HTMLFieldSetElement, holding one
 * private zvc field named elements.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("HTMLFieldSetElement")]
[ComType(ExposureLevel.Window)]
internal sealed class HTMLFieldSetElement : HtmlElement
{
	private zvc elements;
}

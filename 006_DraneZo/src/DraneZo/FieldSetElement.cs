/*
 * Script-exposed element class registered under the DOM name HTMLFieldSetElement, holding a
 * private form reference field.
 */
using System.Runtime.InteropServices;

namespace DraneZo
{
	[ComVisible(true)]
	[Scriptable]
	[DomName("HTMLFieldSetElement")]
	[Priority(PriorityLevel.Normal)]
	internal sealed class FieldSetElement : HtmlElement
	{
		private ElementRef2 formReference;

	}
}

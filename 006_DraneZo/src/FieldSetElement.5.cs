/*
 * COM-visible class exposed to the DOM as HTMLFieldSetElement, extending Element2 with one private
 * elements field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropMarker]
[DomProperty("HTMLFieldSetElement")]
[ComVersionAttribute(ComVersion.Version1)]
internal sealed class FieldSetElement : Element2
{
	private cnc elements;
}

/*
 * Exposes an element's style declaration to script as the style property, also visible to COM.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Element]
[Dispatch]
[ComPolicy(CompatibilityMode.All)]
internal interface IHasStyle
{
	[BindingName("style")]
	ICssStyleDeclaration2 Style
	{
		get;
	}
}

/*
 * Exposes the element's style sheet list to script as styleSheets, also visible to COM.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Element]
[Dispatch]
[ComPolicy(CompatibilityMode.All)]
internal interface IHasStyleSheets
{
	[BindingName("styleSheets")]
	IStyleSheetList StyleSheets
	{
		get;
	}
}

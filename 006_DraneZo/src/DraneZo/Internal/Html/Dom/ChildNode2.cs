/*
 * Declares the COM-visible ChildNode interface, whose one method, remove, takes and returns
 * nothing.
 */
using System.Runtime.InteropServices;

namespace DraneZo.Internal.Html.Dom
{
	[ComVisible(true)]
	[JsName("ChildNode")]
	[xch]
	[InterfaceVersion(VersionKind.V3)]
	internal interface ChildNode2
    {
		[JsName("remove")]
		void Remove();
    }
}

/*
 * COM-visible interface with one method, dispatchEvent, taking an sfu event and returning a bool.
 */
using System.Runtime.InteropServices;

namespace DraneZo.Internal.Html.Dom
{
	[ComVisible(true)]
	[xch]
	[InterfaceVersion(VersionKind.V3)]
	internal interface IEventDispatcher
    {
		[JsName("dispatchEvent")]
		bool DispatchEvent(sfu evt);
	}
}

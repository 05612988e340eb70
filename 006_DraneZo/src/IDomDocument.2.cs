/*
 * Script-visible getElementById lookup, marked JsNullable so its result may be null.
 */
using System.Runtime.InteropServices;

[ComPolicy(CompatibilityMode.Full)]
[ComVisible(true)]
[Dispatch]
internal interface IDomDocument
{
	[BindingName("getElementById")]
	[JsNullable]
	DomElement GetElementById(string id);
}

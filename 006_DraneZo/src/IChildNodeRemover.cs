/*
 * Script-exposed ChildNode interface whose single remove member is bound under its JsName name.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[JsName("ChildNode")]
[Bindable]
[ComInterfaceKind(VersionLevel.ProviderDefined)]
internal interface IChildNodeRemover
{
    [JsName("remove")]
    void Remove();
}

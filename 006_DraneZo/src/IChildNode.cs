/*
 * Script-visible ChildNode contract whose single member is bound to script as remove.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[BindingName("ChildNode")]
[Dispatch]
[ComPolicy(CompatibilityMode.Full)]
internal interface IChildNode
{
    [BindingName("remove")]
    void Remove();
}

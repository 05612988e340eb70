/*
 * Script-facing target that dispatches a DomEvent under the name dispatchEvent and returns a bool.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScriptInterface]
[Provider(ProviderKind.Shared)]
internal interface IEventTarget {
    [SerialName("dispatchEvent")]
    bool DispatchEvent(DomEvent domEvent);
}

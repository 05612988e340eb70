/*
 * Script-visible dispatchEvent entry that sends an IEvent and returns a boolean result.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[Dispatch]
[ComPolicy(CompatibilityMode.Extended)]
internal interface IEventDispatcher {
  [BindingName("dispatchEvent")]
  bool DispatchEvent(IEvent evt);
}

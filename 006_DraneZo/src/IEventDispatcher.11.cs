/*
 * COM-visible interface whose DispatchEvent takes a ctn and returns a bool result.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ptc]
[pmt(kar.All)]
internal interface IEventDispatcher
{
  [odl("dispatchEvent")]
  bool DispatchEvent(ctn evt);
}

/*
 * Script timer bindings: setTimeout and setInterval take a handler, delay and arguments and return
 * an int handle for the clear methods.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Element]
[Dispatch]
[ComPolicy(CompatibilityMode.Full)]
internal interface ITimers
{
    [BindingName("setTimeout")]
    int SetTimeout(object handler, int timeout, object[] arguments);

    [BindingName("clearTimeout")]
    void ClearTimeout(int handle);

    [BindingName("setInterval")]
    int SetInterval(object handler, int timeout, object[] arguments);

    [BindingName("clearInterval")]
    void ClearInterval(int handle);
}

/// <summary>
/// Exposes timer scheduling to script. setTimeout and setInterval take a handler, a delay and
/// arguments, and return an int handle. clearTimeout and clearInterval each accept such a handle.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Scriptable]
[ElementType(ElementKind.Interface)]
internal interface ITimerHost {
    [BindingName("setTimeout")]
    int setTimeout(object handler, int delay, object[] arguments);

    [BindingName("clearTimeout")]
    void clearTimeout(int handle);

    [BindingName("setInterval")]
    int setInterval(object handler, int delay, object[] arguments);

    [BindingName("clearInterval")]
    void clearInterval(int handle);
}

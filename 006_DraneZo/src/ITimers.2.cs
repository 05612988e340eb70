/// <summary>
/// Timer methods tagged setTimeout, clearTimeout, setInterval and clearInterval.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[global::ElementMarker]
[global::nic]
[global::ExtensionKind((global::ElementKind)3)]
internal interface ITimers
{
    /// <summary>
    /// Each set method takes an object, an Int32 and an object array, and returns an Int32, the
    /// same type the matching clear method takes.
    /// </summary>
    [global::ElementName("setTimeout")]
    global::System.Int32 SetTimeout(
        global::System.Object p0,
        global::System.Int32 p1,
        global::System.Object[] p2);

    [global::ElementName("clearTimeout")]
    void ClearTimeout(
        global::System.Int32 p0);

    [global::ElementName("setInterval")]
    global::System.Int32 SetInterval(
        global::System.Object p0,
        global::System.Int32 p1,
        global::System.Object[] p2);

    [global::ElementName("clearInterval")]
    void ClearInterval(
        global::System.Int32 p0);
}

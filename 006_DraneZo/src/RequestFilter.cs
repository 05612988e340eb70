/// <summary>
/// Abstract filter that pairs a CanApply test with an Apply action over a handler.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Flags2(DispatchKind.Default)]
internal abstract class RequestFilter
{
    public abstract bool CanApply(IActionHandler handler);
    public abstract FilterResult Apply(IActionHandler handler);
}

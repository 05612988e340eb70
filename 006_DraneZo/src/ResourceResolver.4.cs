/// <summary>
/// Abstract resolver with limited JsAccess: CanResolve tests an IPdfCanvasElement, and Resolve
/// turns one into a syg.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Limited)]
internal abstract class ResourceResolver
{
    public abstract bool CanResolve(IPdfCanvasElement element);

    public abstract syg Resolve(IPdfCanvasElement element);
}

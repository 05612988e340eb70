/// <summary>
/// Action target holding color-transform children; it can be cloned and attached to a loader and
/// transform to produce a fill brush.
/// </summary>
internal interface IChildContainer : IActionTarget2 {
    FillBrush Attach(IResourceLoader loader, IColorTransform transform);
    IChildContainer Clone();
    System.Collections.Generic.List<IColorTransform> GetChildren();
    void SetChildren(System.Collections.Generic.List<IColorTransform> children);
}

/// <summary>
/// Implements IStyleSettings by forwarding every call to the object returned by the inherited
/// ApplyPendingTarget, cast to IStyleSettings. The target is fetched anew on each call, so the
/// proxy caches nothing and each getter and setter sees whatever that method returns at that
/// moment.
/// </summary>
internal sealed class ForwardingProxy2 : SpriteDecorator, IStyleSettings, IPropertySet, System.IDisposable {
    /// <summary>
    /// The explicit cast throws InvalidCastException if the object that ApplyPendingTarget returns
    /// does not implement IStyleSettings.
    /// </summary>
    public LineBreaker2.LineBuilder GetAlignment() {
        return ((IStyleSettings)ApplyPendingTarget()).GetAlignment();
    }
    public void SetAlignment(LineBreaker2.LineBuilder alignment) {
        ((IStyleSettings)ApplyPendingTarget()).SetAlignment(alignment);
    }
    public bool IsJustified() {
        return ((IStyleSettings)ApplyPendingTarget()).IsJustified();
    }
    public void SetJustified(bool justified) {
        ((IStyleSettings)ApplyPendingTarget()).SetJustified(justified);
    }
    public string GetTitle() {
        return ((IStyleSettings)ApplyPendingTarget()).GetTitle();
    }
    public void SetTitle(string title) {
        ((IStyleSettings)ApplyPendingTarget()).SetTitle(title);
    }
    public PaddingInfo GetBorder() {
        return ((IStyleSettings)ApplyPendingTarget()).GetBorder();
    }
    public void SetBorder(PaddingInfo border) {
        ((IStyleSettings)ApplyPendingTarget()).SetBorder(border);
    }
    public System.Collections.Generic.IList<TextSegment8> GetTabStops() {
        return ((IStyleSettings)ApplyPendingTarget()).GetTabStops();
    }
    public void SetTabStops(System.Collections.Generic.IList<TextSegment8> tabStops) {
        ((IStyleSettings)ApplyPendingTarget()).SetTabStops(tabStops);
    }
    public ITextMetrics GetShading() {
        return ((IStyleSettings)ApplyPendingTarget()).GetShading();
    }
    public void SetShading(ITextMetrics shading) {
        ((IStyleSettings)ApplyPendingTarget()).SetShading(shading);
    }
    /// <summary>
    /// WithName and WithTabStops return the target's own result rather than this proxy, so calls
    /// chained on the returned value bypass the proxy.
    /// </summary>
    public IStyleSettings WithName(string name) {
        return ((IStyleSettings)ApplyPendingTarget()).WithName(name);
    }
    public IStyleSettings WithTabStops(System.Collections.Generic.List<TextSegment8> tabStops) {
        return ((IStyleSettings)ApplyPendingTarget()).WithTabStops(tabStops);
    }
}

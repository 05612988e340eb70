/// <summary>
/// Declares scroll notification and scrolling a target to x, y.
/// </summary>
internal interface IScrollHandler : Component2 {
    void OnScroll(object target, IViewportInfo ev);
    void ScrollTo(object target, int x, int y, IViewportInfo ev);
}

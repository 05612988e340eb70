/// <summary>
/// An element that exposes its transform and position key, and a selection flag it can read and
/// set.
/// </summary>
internal interface IBoxElement {
    IPointTransform GetTransform();
    GlyphKey GetPosition();
    bool IsSelected();
    void SetSelected(bool value);
}

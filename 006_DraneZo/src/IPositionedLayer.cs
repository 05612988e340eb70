/// <summary>
/// Exposes a tuh layer origin, a readable and writable float offset, and moves a layer along an
/// IGraphicsPath by x and y.
/// </summary>
internal interface IPositionedLayer {
    tuh GetLayerOrigin();
    float GetLayerOffset();
    void SetLayerOffset(float offset);
    void MoveLayer(IGraphicsPath path, float x, float y);
}

/// <summary>
/// Page canvas contract with a scale, drawing of a graphics state, flushing, and access to its
/// state and bounds.
/// </summary>
internal interface IPageCanvas2 {
    void SetScale(double scale);
    void Draw(IGraphicsState2 state);
    CanvasState GetState();
    void Flush();
    BoundingBox GetBounds();
}

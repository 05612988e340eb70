/// <summary>
/// Render state that takes a width and a stroke, returns a pen and a brush, and can be reset.
/// </summary>
internal interface IRenderState
{
    void SetWidth(double width);
    void SetStroke(IStrokeStyle stroke);
    IAdapter GetPen();
    void Reset();
    BrushState GetBrush();
}

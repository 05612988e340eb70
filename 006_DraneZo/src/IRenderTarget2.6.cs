/// <summary>
/// Sets and gets a drawing target and returns its drawing context.
/// </summary>
internal interface IRenderTarget2
{
    void SetTarget(DrawingTarget target);
    DrawingTarget GetTarget();
    DrawingContext GetContext();
}

/// <summary>
/// Sets opacity and blending, then flushes and yields output frames for a drawing target.
/// </summary>
internal interface IGraphicsState3
{
    void SetOpacity(double opacity);
    void SetBlendMode(ITransformState state);
    AnimationFrame GetOutput();
    void Flush();
    DrawingTarget GetTarget();
}

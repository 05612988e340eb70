/// <summary>
/// Drawing target that translates by two double offsets, applies swg values and returns its xnc
/// output.
/// </summary>
internal interface IDrawingTarget
{
    void Translate(double p0, double p1);
    void Apply(swg p0);
    xnc GetOutput();
}

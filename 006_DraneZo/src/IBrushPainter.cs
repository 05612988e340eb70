/// <summary>
/// Paints a value onto a target; one overload takes a float and the other a qzt value.
/// </summary>
internal interface IBrushPainter
{
    void Paint(kgw target, float value);
    void Paint(kgw target, qzt value);
}

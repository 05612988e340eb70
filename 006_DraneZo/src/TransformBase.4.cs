/// <summary>
/// Abstract transform that computes four float outputs from eight float inputs and multiplies two
/// ColorSample values.
/// </summary>
internal abstract class TransformBase
{
    public abstract void ComputeTransform(float p0, float p1, float p2, float p3, float p4, float p5, float p6,
        float p7, out float p8, out float p9, out float p10, out float p11);

    public abstract ColorSample Multiply(ColorSample p0, ColorSample p1);
}

/// <summary>
/// Maps a value v to scale * v + offset; for example, scale 2 and offset 1 turn 3 into 7.
/// </summary>
internal sealed class LinearTransform2 : IScaleAdjuster
{
    private float scale;

    private float offset;

    internal LinearTransform2(float factor, float shift)
    {
        scale = factor;
        offset = shift;
    }

    public float AdjustScale(float value)
    {
        return scale * value + offset;
    }
}

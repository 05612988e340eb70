/// <summary>
/// Sets scaledSize from the field defaults: 1 / (8 / 12) * 12 gives 18.
/// </summary>
internal sealed class ScaleCalculator
{
    private float baseSize = 12f;

    private float factor = 1f;

    private float divisor = 8f;

    private float scaledSize = 14f;

    public ScaleCalculator(float size)
    {
        scaledSize = factor / (divisor / baseSize) * baseSize;
    }
}

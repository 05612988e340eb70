/// <summary>
/// The constructor computes factor / (divisor / unit) * unit. With the defaults that is 1 / (8 /
/// 12) * 12 = 18.
/// </summary>
internal sealed class ScaleCalculator
{
    private float unit = 12f;

    private float factor = 1f;

    private float divisor = 8f;

    private float result = 14f;

    public ScaleCalculator(float dutyCycle)
    {
        result = factor / (divisor / unit) * unit;
    }
}

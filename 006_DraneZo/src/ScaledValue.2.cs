/// <summary>
/// Pairs a double scale factor with an snr anchor.
/// </summary>
internal sealed class ScaledValue
{
    public double Scale;
    public snr Anchor;
}

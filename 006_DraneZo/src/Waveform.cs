/// <summary>
/// Pair of a channel number and its sample values.
/// </summary>
internal sealed class Waveform
{
    private int channel;
    private float[] samples;

    /// <summary>
    /// Initializes the channel and sample values.
    /// </summary>
    /// <param name="a">Channel number.</param>
    /// <param name="b">Sample values.</param>
    public Waveform(int a, float[] b) : base()
    {
        // The channel is stored without range checks.
        channel = a;
        // The array is stored by reference, so later changes by the caller are visible through
        // Samples.
        samples = b;
    }

    /// <summary>
    /// Gets the channel number.
    /// </summary>
    public int Channel()
    {
        return channel;
    }

    /// <summary>
    /// Gets the sample values.
    /// </summary>
    public float[] Samples()
    {
        return samples;
    }
}

/// <summary>
/// Pairs a label with float samples; the constructor overwrites both default initializers.
/// </summary>
internal sealed class LabeledSamples
{
    internal string Label = string.Empty;
    internal float[] Values = new float[0];
   
    public LabeledSamples(string label, float[] values)
    {
        Label = label;
        Values = values;
    }
}

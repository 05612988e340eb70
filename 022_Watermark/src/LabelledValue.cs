/// <summary>
/// Pairs a private 64-bit value with a text label.
/// </summary>
internal sealed class LabelledValue
{
    private long value;
    private string label;
}

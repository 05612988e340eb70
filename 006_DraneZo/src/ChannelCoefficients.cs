/// <summary>
/// Mutable holder of eight integer components, kept as public fields with no checks.
/// </summary>
internal sealed class ChannelCoefficients
{
    public int Component1;
    public int Component2;
    public int Component3;
    public int Component4;
    public int Component5;
    public int Component6;
    public int Component7;
    public int Component8;
}

/// <summary>
/// Describes a run of Length pixels starting at Start that share one byte Value.
/// </summary>
internal struct PixelRun
{
    public int Start;
    public int Length;
    public byte Value;
}

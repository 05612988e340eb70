/// <summary>
/// Holds seven values fixed at construction and returns them either as the count alone through
/// Count or all bundled into a BlockCipherParams.KeyScheduleState built by Item.
/// </summary>
internal sealed class CipherParamsRecord : FormatRecordBase
{
    private readonly bool enabled;
    private readonly int count;
    private readonly uint firstMask;
    private readonly uint secondMask;
    private readonly int firstShift;
    private readonly int secondShift;
    private readonly uint seed;
    internal CipherParamsRecord(bool enabled, int count, uint firstMask, uint secondMask, int firstShift, int secondShift, uint seed)
    {
        this.enabled = enabled;
        this.count = count;
        this.firstMask = firstMask;
        this.secondMask = secondMask;
        this.firstShift = firstShift;
        this.secondShift = secondShift;
        this.seed = seed;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public int Count()
    {
        return this.count;
    }
    public BlockCipherParams Item()
    {
        // Each call builds a new object, so separate callers get separate instances.
        return new BlockCipherParams.KeyScheduleState(this.enabled, this.count, this.firstMask, this.secondMask, this.firstShift, this.secondShift, this.seed);
    }
}

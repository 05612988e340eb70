/// <summary>
/// Supplies bytes one at a time.
/// </summary>
internal abstract class ByteSource
{
    /// <summary>
    /// A byte return cannot carry an end-of-data marker such as -1.
    /// </summary>
    public abstract byte NextByte();
}

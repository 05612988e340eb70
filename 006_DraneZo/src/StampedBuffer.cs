/// <summary>
/// A byte buffer segment with a time stamp.
/// </summary>
internal sealed class StampedBuffer
{
    /// <summary>
    /// Offset and Length select the segment, so Data itself may be longer.
    /// </summary>
    public byte[] Data;

    public int Offset;

    public int Length;

    public System.DateTime Timestamp;
}

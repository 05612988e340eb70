/// <summary>
/// A block with a position, name, byte count and data.
/// </summary>
internal sealed class DataChunk
{
    private int count;
    private long position;
    private string name;
    private byte[] data;

    /// <summary>
    /// Gets or sets the position
    /// </summary>
    public long Position
    {
        get { return this.position; }
        set { this.position = value; }
    }

    /// <summary>
    /// Gets or sets the count
    /// </summary>
    public int Count
    {
        get { return this.count; }
        set
        {
            // A negative count is rejected, so the size is never below the fixed 12 bytes.
            if (value < 0)
            {
                throw new System.ArgumentOutOfRangeException("value", "Parameter value must be equal or greater than zero.");
            }

            this.count = value;
        }
    }

    /// <summary>
    /// Gets or sets the name
    /// </summary>
    public string Name
    {
        get { return this.name; }
        set { this.name = value; }
    }

    /// <summary>
    /// Gets or sets the data
    /// </summary>
    public byte[] Data
    {
        get { return this.data; }
        set { this.data = value; }
    }

    /// <summary>
    /// Returns total block length
    /// </summary>
    public long CalculateSize()
    {
        // Size is the 8-byte header plus Count plus 4. For example, Count 10 gives 22.
        int headerLength = 8;
        return headerLength + this.Count + 4;
    }

    /// <summary>
    /// Returns the end position
    /// </summary>
    public long CalculateEnd()
    {
        // End is Position plus 8, regardless of Count. For example, Position 100 gives 108.
        return this.Position + 4L + 4L;
    }
}

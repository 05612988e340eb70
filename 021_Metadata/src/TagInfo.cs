/// <summary>
/// Holds information about a tag.
/// </summary>
internal sealed class TagInfo
{
    /// <summary>
    /// The tag identifier.
    /// </summary>
    private int tagId;

    /// <summary>
    /// A flag of the tag.
    /// </summary>
    private bool flag;

    /// <summary>
    /// The raw data.
    /// </summary>
    private byte[] data;

    /// <summary>
    /// The values.
    /// </summary>
    private int[] values;

    /// <summary>
    /// Gets or sets the tag identifier.
    /// </summary>
    public int GetTagId() => tagId;
    public void SetTagId(int value) => tagId = value;

    /// <summary>
    /// Returns the size of the payload for the specified data.
    /// </summary>
    /// <param name="rawData">The data to get size for.</param>
    /// <returns>
    /// The payload size.
    /// </returns>
    internal int ComputePayloadSize(byte[] rawData)
    {
        // Null data is counted as 15 bytes.
        if (rawData is null)
            return 15;
        // For example, 4 bytes give 14, and an empty array gives 10, less than null's 15.
        return rawData.Length + 10;
    }
}

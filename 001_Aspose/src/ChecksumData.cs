/// <summary>
/// Holds a byte array together with a 32-bit checksum value.
/// </summary>
internal sealed class ChecksumData
{
    /// <summary>
    /// The byte array.
    /// </summary>
    private readonly byte[] data;

    /// <summary>
    /// The 32-bit checksum value.
    /// </summary>
    private readonly uint checksum;

    /// <summary>
    /// Creates an instance of this class by using the two specified values.
    /// </summary>
    /// <param name="data">The byte array.</param>
    /// <param name="checksum">The 32-bit checksum value.</param>
    internal ChecksumData(byte[] data, uint checksum)
    {
        this.data = data; 
        this.checksum = checksum;
    }

    /// <summary> 
    /// Gets the checksum value that was passed into the constructor.
    /// </summary> 
    internal uint Checksum()
    {
        return checksum;
    }

    /// <summary> 
    /// Gets the byte array that was passed into the constructor.
    /// </summary> 
    internal byte[] Data()
    {
        return data;
    }
}

using System.IO;

/// <summary>
/// Holds a length value together with a block of data.
/// </summary>
internal sealed class LengthPrefixedData
{
    /// <summary>
    /// The stored length is kept as given. Nothing checks that it matches data.Length.
    /// </summary>
    private readonly long length;
    private readonly byte[] data;

    public LengthPrefixedData(long length, byte[] data)
    {
        this.length = length;
        this.data = data;
    }

    public long GetLength()
    {
        return this.length;
    }

    public byte[] GetData()
    {
        return this.data;
    }

    /// <summary>
    /// Writes the length and then the data to the stream.
    /// </summary>
    /// <param name="stream">The target stream.</param>
    public void Write(Stream stream)
    {
        // Write puts the length first and the data second. Read must consume them in the same
        // order.
        BinaryHelper3.bhlu(this.GetLength(), stream);
        BinaryHelper3.bhlv(this.GetData(), stream);
    }

    /// <summary>
    /// Reads the length and then the data from the stream.
    /// </summary>
    /// <param name="stream">The source stream.</param>
    /// <returns>The data read.</returns>
    public static LengthPrefixedData Read(Stream stream)
    {
        // The length is read before the data, in the same order that Write uses.
        long length = BinaryHelper3.bhlx(stream);
        byte[] data = BinaryHelper3.bhma(stream);
        return new LengthPrefixedData(length, data);
    }
}

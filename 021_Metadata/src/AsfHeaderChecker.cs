using System.IO;
using System.Text;

/// <summary>
/// XMP packet.
/// </summary>
internal sealed class AsfHeaderChecker
{
    private readonly Stream stream;
    private readonly BinaryStreamCodec reader;

    /// <summary>
    /// Initializes a new instance of the <see cref="AsfHeaderChecker" /> class.
    /// </summary>
    /// <param name="stream">Stream containing XMP packet.</param>
    public AsfHeaderChecker(Stream stream)
    {
        ArgumentGuard.ThrowIfNull(stream, "stream");

        this.stream = stream;
        this.reader = new BinaryStreamCodec(Encoding.UTF8, true);
    }

    /// <summary>
    /// Checks that the supplied stream is a XMP packet.
    /// </summary>
    /// <returns>True if it is a valid XMP packet, false if not.</returns>
    public bool IsAsfHeader()
    {
        this.stream.Seek(0, SeekOrigin.Begin);
        if (this.stream.Length < 4)
        {
            return false;
        }

        return this.reader.ReadString(this.stream, 4) == "<?xp";
    }
}

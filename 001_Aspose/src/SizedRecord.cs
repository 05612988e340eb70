/// <summary>
/// A tagged block with tag 89, size 4 and a zeroed four-byte payload.
/// </summary>
internal sealed class SizedRecord : TaggedBlock
{
    internal SizedRecord()
        : base()
    {
        this.SetTag(89);
        this.SetSize(4);
        this.Data = new byte[4];
    }
}

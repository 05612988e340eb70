using System.IO;

internal sealed class SerializableRecord : BinaryRecord10
{
    private PackedRecord _header = new PackedRecord();
    private PayloadHolder _body = new PayloadHolder();

    public SerializableRecord()
	{
	}
    
    /// <summary>
    ///     Gets the header.
    /// </summary>
    internal PackedRecord GetHeader()
    {
        return _header;
    }

    internal void SetHeader(PackedRecord header)
    {
        _header = header;
    }

    /// <summary>
    ///     Gets the body.
    /// </summary>
    internal PayloadHolder GetBody()
    {
        return _body;
    }

    internal void SetBody(PayloadHolder body)
    {
        _body = body;
    }

    /// <summary>
    ///     Reads the header and the body.
    /// </summary>
    protected override void ReadContent(BinaryReader reader)
    {
        // The header is read before the body, matching the write order below.
        this.GetHeader().ReadFrom(reader);

        // The reader must be a ContextBinaryReader whose context is a boxed bool, or this throws.
        var b = reader as ContextBinaryReader;

        this.GetBody().SetHasPayload((bool) b.GetContext());
        this.GetBody().ReadFrom(reader);
    }

    /// <summary>
    ///     Writes the header and the body.
    /// </summary>
    protected override void WriteContent(BinaryWriter writer)
    {
        this.GetHeader().WriteTo(writer);
        this.GetBody().WriteTo(writer);
    }
}

internal sealed class SerializedStateRecord : BinaryRecord10
{
    /// <summary>
    /// The shadowed children
    /// </summary>
    private ushort shadowedChildren;

    /// <summary>
    /// The shared children
    /// </summary>
    private PdfElementData sharedChildren = new PdfElementData();

    /// <summary>
    /// Initializes a new instance of the <see cref="SerializedStateRecord"/> class.
    /// </summary>
    public SerializedStateRecord()
    {

    }

    /// <summary>
    /// Gets the shared children.
    /// </summary>
    internal PdfElementData GetPayload()
    {
        return this.sharedChildren;
    }

    /// <summary>
    /// Reads the specified f stream.
    /// </summary>
    /// <param name="stream">The f stream.</param>
    protected override void ReadContent(System.IO.BinaryReader stream)
    {
        // The field order here must match WriteContent exactly, a ushort followed by the payload,
        // or the stored records can no longer be read back.
        this.shadowedChildren = stream.ReadUInt16();
        this.sharedChildren.ReadFrom(stream);
    }

    /// <summary>
    /// Writes the specified f stream.
    /// </summary>
    /// <param name="stream">The f stream.</param>
    protected override void WriteContent(System.IO.BinaryWriter stream)
    {
        // Written in the same order that ReadContent reads them.
        stream.Write(this.shadowedChildren);
        this.sharedChildren.WriteTo(stream);
    }
}

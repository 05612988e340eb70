/*
 * Binary record with a header, a body and a footer section, where the version number decides which
 * sections Serialize and Deserialize handle. Both methods use the same thresholds, so the writer
 * and the reader must be set to the same version for the bytes to line up.
 */
using System.IO;

internal sealed class ContainerFile : RecordBase, IDataContainer
{
    public ContainerFile()
    {
    }

    public CodedRecord GetHeader()
    {
        return header;
    }

    public void SetHeader(CodedRecord value)
    {
        this.header = value;
    }

    public BodySection GetBody()
    {
        return this.body;
    }

    public void SetBody(BodySection value)
    {
        this.body = value;
    }

    protected override void Deserialize(BinaryReader reader)
    {
        if (this.version > 0)
            header.Read(reader);
        if (this.version > 1)
            this.body.Read(reader);
        if (this.version > 2)
            this.footer.Read(reader);
    }

    protected override void Serialize(BinaryWriter writer)
    {
        if (this.version > 0)
            header.Write(writer);
        if (this.version > 1)
            this.body.Write(writer);
        if (this.version > 2)
            this.footer.Write(writer);
    }

    /// <summary>
    /// The default of 3 covers all three sections; for example, version 2 covers the header and the
    /// body, and version 0 covers none.
    /// </summary>
    private short version = 3;

    private CodedRecord header = new CodedRecord();

    private BodySection body = new BodySection();

    private FooterSection footer = new FooterSection();

    public void SetVersion(short value)
    {
        this.version = value;
    }
}

/*
 * Keeps one encoded record (its kind, an extended flag, a checksummed flag and its payload) and
 * writes it to a stream as a prefix from hou.biyj, one header byte and the payload bytes.
 */
using System.IO;

internal class EncodedBlock
{
    private readonly RecordType kind;

    private readonly bool extended;

    private readonly bool checksummed;

    private readonly byte[] payload;

    protected internal EncodedBlock(RecordType kind, bool extended, bool checksummed, byte[] payload)
    {
        this.kind = kind;
        this.extended = extended;
        this.checksummed = checksummed;
        this.payload = payload;
    }

    internal byte[] GetPayload()
    {
        return this.payload;
    }

    public RecordType GetKind()
    {
        return this.kind;
    }

    public bool IsExtended2()
    {
        return this.extended;
    }

    public bool IsChecksummed()
    {
        return this.checksummed;
    }

    public byte[] GetPayloadCopy()
    {
        return ArrayCopier.acrp(this.payload);
    }

    public void WriteTo(Stream stream)
    {
        // The length given to hou.biyj counts the header byte plus the payload; a 10-byte payload
        // gives 11.
        hou.biyj(stream, (long)(1 + this.payload.Length), this.checksummed);
        // The extended flag goes into the header's top bit, so the kind has to fit in the low
        // seven bits to stay distinguishable.
        byte header = (byte)this.kind;
        if (this.extended)
        {
            header |= 128;
        }
        stream.WriteByte(header);
        stream.Write(this.payload, 0, this.payload.Length);
    }

    /// <summary>
    /// Equality and the hash both ignore the checksummed flag, so two blocks that differ only in
    /// that flag are equal and hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        return (this.extended ? 1 : 0) + 7 * (int)this.kind + 49 * ArrayCopier.acro(this.payload);
    }

    public override bool Equals(object obj)
    {
        EncodedBlock other = obj as EncodedBlock;
        return other != null && this.kind == other.kind && this.extended == other.extended && ArrayCopier.acro(this.payload, other.payload);
    }
}

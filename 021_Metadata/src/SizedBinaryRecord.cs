/*
 * Base for a binary record with a 24-byte header holding an identifier and a total length. The
 * constructor rejects a mismatched identifier, Read parses the body and skips unread bytes, and
 * Write appends the header and body at the recorded offset.
 */
using System;

using GalnoRas.Metadata.Exceptions;

internal abstract partial class SizedBinaryRecord
{
    private long _offset;
    private ulong _length;

    protected abstract void ReadBody(BinaryStreamReader reader);

    protected SizedBinaryRecord(Guid id, ulong length)
    {
        if (id != this.GetObjectId())
            throw new GalnoRasMetadataException(string.Format(StringTable.GetTagName(-510352163), this.GetObjectId(), id));

        this.SetLength(length);
    }

    public long GetOffset()
    {
        return this._offset;
    }

    public void SetOffset(long offset)
    {
        this._offset = offset;
    }

    public ulong GetLength()
    {
        return this._length;
    }

    private void SetLength(ulong length)
    {
        this._length = length;
    }

    public void Read(BinaryStreamReader reader)
    {
        // The header was consumed before Read is called, so the record starts 24 bytes back.
        this.SetOffset(reader.Position() - 24L);
        this.ReadBody(reader);

        long consumed = reader.Position() - this.GetOffset();
        if (this.GetLength() < (ulong)consumed)
            throw new InvalidFormatException(StringTable.GetTagName(-510352250));

        // Example: a record of length 100 at offset 1000 whose body read ends at 1060 has consumed
        // 60 bytes, so the remaining 40 are skipped.
        ulong remaining = this.GetLength() - (ulong)consumed;
        reader.SkipBytes((long)remaining);
    }

    public void Write(BinaryStreamReader writer)
    {
        this.SetInitialLength();
        if (writer.Length() != this.GetOffset())
            throw new InvalidOperationException(StringTable.GetTagName(-510352231));

        writer.SetPosition(this.GetOffset());
        ValueCodecRegistry.Write(writer, this);
        this.WriteBody(writer);
    }

    protected virtual void SetInitialLength()
    {
        this.SetLength(this.ComputeLength() + 24UL);
    }
}

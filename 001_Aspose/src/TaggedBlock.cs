/*
 * Keeps a 16-bit tag, a 16-bit size and a data payload, and writes them as a record. SetData keeps
 * the size equal to the payload length, while SetSize can set it independently. Serialize emits a
 * 4-byte header followed by the data, and WriteHeader lets subclasses write the same header
 * through the writer alone.
 */
using System;

internal abstract class TaggedBlock
{
    protected byte[] Data;
    private short _size;
    private short _tag;

    protected TaggedBlock()
    {
    }

    internal short GetSize()
    {
        return this._size;
    }

    internal void SetSize(short c)
    {
        this._size = c;
    }

    internal byte[] GetData()
    {
        return this.Data;
    }

    internal short GetTag()
    {
        return this._tag;
    }

    internal void SetTag(short c)
    {
        this._tag = c;
    }

    protected void WriteHeader(BinaryStreamWriter c)
    {
        c.WriteShort(this._tag);
        c.WriteShort(this._size);
    }

    /// <summary>
    /// Tag and size are written from the stored fields in BitConverter's machine byte order; the
    /// size is not recomputed from Data.
    /// </summary>
    internal virtual void Serialize(BinaryStreamWriter c)
    {
        byte[] e;
        if (this.Data != null && this.Data.Length != 0)
        {
            e = new byte[this.Data.Length + 4];
            System.Array.Copy(BitConverter.GetBytes(this._tag), 0, e, 0, 2);
            System.Array.Copy(BitConverter.GetBytes(this._size), 0, e, 2, 2);
            System.Array.Copy(this.Data, 0, e, 4, this.Data.Length);
        }
        else
        {
            e = new byte[4];
            System.Array.Copy(BitConverter.GetBytes(this._tag), 0, e, 0, 2);
            System.Array.Copy(BitConverter.GetBytes(this._size), 0, e, 2, 2);
        }
        c.WriteBytes(e);
    }

    internal void SetData(byte[] c)
    {
        this.Data = c;
        if (c != null)
        {
            this._size = (short)c.Length;
        }
        else
        {
            // A null payload records size 0, so Serialize writes only the 4-byte header.
            this._size = 0;
        }
    }

    internal void CopyFrom(TaggedBlock c)
    {
        // Copies the size and a fresh copy of that many data bytes; the tag is left as it was.
        this.SetSize(c.GetSize());
        this.Data = new byte[this.GetSize()];
        System.Array.Copy(c.Data, this.Data, this.GetSize());
    }
}

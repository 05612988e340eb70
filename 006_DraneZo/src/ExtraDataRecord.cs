/*
 * Reads and writes a record as a 16-bit kind, followed by its stat block only when that kind is
 * nonzero. Deserialize and Serialize test the kind the same way, so data written by one can be
 * read back by the other.
 */
using System.IO;

internal sealed class ExtraDataRecord : SerializableBase
{
    private short kind;

    private StatBlock statBlock = new StatBlock();

    private bool isEnabled = true;

    public bool GetIsEnabled()
    {
        return isEnabled;
    }

    public void SetIsEnabled(bool value)
    {
        isEnabled = value;
    }

    internal short GetKind()
    {
        return kind;
    }

    internal void SetKind(short value)
    {
        kind = value;
    }

    internal StatBlock GetStatBlock()
    {
        return statBlock;
    }

    internal void SetStatBlock(StatBlock value)
    {
        statBlock = value;
    }

    protected override void Deserialize(BinaryReader reader)
    {
        SetKind(reader.ReadInt16());
        // A nonzero kind means a stat block follows in the stream, and it also turns isEnabled
        // off. A kind of 0 reads nothing more and leaves isEnabled unchanged, which is true on a
        // new instance.
        if (GetKind() != 0)
        {
            isEnabled = false;
            GetStatBlock().__nab2fd1989c4418857b2d759b(reader);
        }
    }

    protected override void Serialize(BinaryWriter writer)
    {
        writer.Write(GetKind());
        // This test must match the one in Deserialize, or the stat block bytes would be written or
        // skipped out of step with the reader.
        if (GetKind() != 0)
        {
            GetStatBlock().__n2c7d4133c4e67b35ca3aba92(writer);
        }
    }
}

/*
 * Serializes a record's slot, lock bit, token and level into eight bytes: two 16-bit words around
 * a 32-bit token.
 */
using System.IO;

internal sealed class PackedRecord : RecordBase
{
    private short slot;
    private bool locked;
    private uint token;
    private short level;

    public short GetSlot()
    {
        return slot;
    }

    public void SetSlot(short value)
    {
        slot = value;
    }

    public bool IsLocked()
    {
        return locked;
    }

    public void SetLocked(bool value)
    {
        locked = value;
    }

    public uint GetToken()
    {
        return token;
    }

    public void SetToken(uint value)
    {
        token = value;
    }

    public short GetLevel()
    {
        return level;
    }

    public void SetLevel(short value)
    {
        level = value;
    }

    protected override void ReadFields(BinaryReader reader)
    {
        // The low 12 bits hold the slot (0 to 4095) and bit 12 holds the lock flag.
        ushort packed = reader.ReadUInt16();
        slot = (short)(packed & 4095);
        locked = (packed >> 12 & 1) == 1;
        token = reader.ReadUInt32();
        packed = reader.ReadUInt16();
        // The level sits in the upper 12 bits; the low 4 bits are dropped.
        level = (short)(packed >> 4);
    }

    protected override void WriteFields(BinaryWriter writer)
    {
        // Round-trips only for slots 0 to 4095. Example: slot 5, locked, gives 4096 | 5 = 4101.
        ushort packed = (ushort)(slot | (locked ? 4096 : 0));
        writer.Write(packed);
        writer.Write(token);
        writer.Write((ushort)(level << 4));
    }
}

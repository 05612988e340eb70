using System.IO;

internal sealed class SerializedState : SerializedStateBase
{
    private byte flags;
    private StateData data = new StateData();

    internal StateData GetData()
    {
        return data;
    }

    public byte GetFlags()
    {
        return flags;
    }

    public void SetFlags(byte value)
    {
        flags = value;
    }

    /// <summary>
    /// Read order must mirror WriteState: the data record, then exactly one flags byte. Changing
    /// either breaks existing saved state.
    /// </summary>
    protected override void ReadState(BinaryReader reader)
    {
        data.Read(reader);
        flags = reader.ReadByte();
    }

    protected override void WriteState(BinaryWriter writer)
    {
        data.Write(writer);
        writer.Write(flags);
    }
}

/// <summary>
/// Reads a list of 16-bit entries: Read seeks to dataLength, then stores the array from
/// ReadUInt16List. Before Read runs, entries is null and GetEntryCount throws.
/// </summary>
internal sealed class CharacterMap2 : RecordBase
{
    private ushort[] entries;

    internal int GetEntryCount()
    {
        return this.GetEntries().Length;
    }

    internal ushort[] GetEntries()
    {
        return this.entries;
    }

    private void SetEntries(ushort[] value)
    {
        this.entries = value;
    }

    public override void Read(BinaryStreamReader reader)
    {
        reader.SeekTo(this.dataLength);
        this.SetEntries(RecordBase.ReadUInt16List(reader).ToArray());
    }
}

using System;
using System.Collections.Generic;
using System.IO;
internal sealed class RecordStore2 : BinaryRecord10
{
    private List<BlockReader> records;
    public RecordStore2()
    {
        this.records = new List<BlockReader>();
    }
    public List<BlockReader> GetRecords()
    {
        return this.records;
    }
    public void SetRecords(List<BlockReader> value)
    {
        this.records = value;
    }
    /// <summary>
    /// Reads blocks until the stream ends. Any exception stops reading silently and keeps the
    /// blocks read so far, so a truncated tail is dropped without error.
    /// </summary>
    protected override void ReadContent(BinaryReader reader)
    {
        while (true)
        {
            try
            {
                if (reader.BaseStream.Position == reader.BaseStream.Length)
                {
                    break;
                }
                BlockReader block = new BlockReader();
                block.ReadFrom(reader);
                this.GetRecords().Add(block);
                continue;
            }
            catch (Exception)
            {
                break;
            }
        }
    }
    /// <summary>
    /// Writes the blocks in list order, with no count prefix, which matches the read-until-end
    /// loop.
    /// </summary>
    protected override void WriteContent(BinaryWriter writer)
    {
        foreach (BlockReader block in this.GetRecords())
        {
            block.WriteTo(writer);
        }
    }
}

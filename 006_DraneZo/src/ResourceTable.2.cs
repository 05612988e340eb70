/*
 * Reads and writes a binary table: a fixed header with a version that must be 0 and a GUID id,
 * then a directory of GUID/offset pairs, then one serialized entry per pair. GetEntries returns
 * the live list, not a copy.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class ResourceTable
{
    private System.Guid id = System.Guid.Empty;

    private readonly List<Entry> entries = new List<Entry>();

    public ResourceTable()
    {
    }

    public ResourceTable(System.IO.Stream cmtData)
    {
        cmtData.Position = 0L;
        System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(cmtData, Encoding.Unicode);
        // The first ushort and the later uint are read but not checked; Save writes fixed values
        // for both.
        binaryReader.ReadUInt16();
        ushort num = binaryReader.ReadUInt16();
        if (num != 0)
        {
            throw new System.NotSupportedException("Unsupported Version ");
        }
        binaryReader.ReadUInt32();
        id = new System.Guid(binaryReader.ReadBytes(16));
        int num2 = binaryReader.ReadInt32();
        // Each directory record takes 20 bytes (a 16-byte GUID plus an int offset), so a count
        // larger than the remaining bytes divided by 20 is rejected.
        if (num2 < 0 || num2 > (cmtData.Length - cmtData.Position) / 20)
        {
            throw new InvalidDataException("Invalid entry count");
        }
        System.Guid[] array = new System.Guid[num2];
        int[] array2 = new int[num2];
        for (int i = 0; i < num2; i++)
        {
            array[i] = new System.Guid(binaryReader.ReadBytes(16));
            array2[i] = binaryReader.ReadInt32();
        }
        for (int j = 0; j < num2; j++)
        {
            // Offsets are absolute stream positions, so each entry is found by seeking, not by
            // reading in sequence.
            binaryReader.BaseStream.Position = array2[j];
            entries.Add(new Entry(array[j], binaryReader));
        }
    }

    public void Save(System.IO.Stream cmtStream)
    {
        System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(cmtStream, Encoding.Unicode);
        binaryWriter.Write((ushort)65534);
        binaryWriter.Write((ushort)0);
        binaryWriter.Write(131333u);
        binaryWriter.Write(id.ToByteArray());
        binaryWriter.Write(entries.Count);
        // Bodies start right after the directory: from position 0 the header is 28 bytes, so with
        // 2 entries the first body begins at 28 + 40 = 68.
        int num = (int)cmtStream.Position + 20 * entries.Count;
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
        for (int i = 0; i < entries.Count; i++)
        {
            Entry value = entries[i];
            binaryWriter.Write(value.GetId().ToByteArray());
            int value2 = num + (int)memoryStream.Length;
            binaryWriter.Write(value2);
            byte[] buffer = value.ToBytes();
            memoryStream.Write(buffer, 0, buffer.Length);
        }
        cmtStream.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
    }

    public List<Entry> GetEntries()
    {
        return entries;
    }
}

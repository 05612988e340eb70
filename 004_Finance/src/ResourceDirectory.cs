/*
 * Reads and writes a binary directory of GUID-tagged data blocks. The layout is a header whose
 * version field must be 0, a directory GUID, a block count, then one 20-byte record per block
 * holding its GUID and absolute offset, followed by the block bodies. The stream constructor
 * validates the count and offsets before seeking to each block; WriteTo emits the same layout.
 */
using System;
using System.IO;
using System.Text;

internal sealed class ResourceDirectory {
    private Guid id = Guid.Empty;
    private ItemList2 blocks = new ItemList2();
    internal ResourceDirectory() : base() {
    }
    internal ResourceDirectory(Stream st) : base() {
        // Reading always starts at position 0, so stored offsets are absolute stream positions.
        st.Position = 0L;
        BinaryReader binaryReader = new BinaryReader(st, Encoding.Unicode);
        binaryReader.ReadUInt16();
        ushort version = binaryReader.ReadUInt16();
        if (version != 0) {
            throw new NotSupportedException(StringTable2.fmp(1901456186));
        }
        binaryReader.ReadUInt32();
        this.id = new Guid(binaryReader.ReadBytes(16));
        int num = binaryReader.ReadInt32();
        // Each record takes 20 bytes, so a count larger than the remaining bytes divided by 20
        // cannot fit; it is rejected like a negative count, and each offset must lie between 0 and
        // the stream length.
        if (num < 0 || (long)num > (st.Length - st.Position) / 20L) {
            throw new InvalidDataException();
        }
        Guid[] array = new Guid[num];
        int[] array2 = new int[num];
        for (int i = 0; i < num; i++) {
            array[i] = new Guid(binaryReader.ReadBytes(16));
            array2[i] = binaryReader.ReadInt32();
            if (array2[i] < 0 || (long)array2[i] > st.Length) {
                throw new InvalidDataException();
            }
        }
        for (int j = 0; j < num; j++) {
            binaryReader.BaseStream.Position = (long)array2[j];
            this.blocks.Add(new DataBlock2(array[j], binaryReader));
        }
    }
    internal void WriteTo(Stream st) {
        BinaryWriter binaryWriter = new BinaryWriter(st, Encoding.Unicode);
        binaryWriter.Write((ushort)65534);
        binaryWriter.Write((ushort)0);
        binaryWriter.Write(131333u);
        binaryWriter.Write(this.id.ToByteArray());
        binaryWriter.Write(this.blocks.Count);
        // Bodies start right after the record table. Starting at position 0 the header is 28
        // bytes, so two blocks put the first body at 68 and the second at 68 plus the first body's
        // length.
        int num = (int)st.Position + 20 * this.blocks.Count;
        // Bodies are buffered here and written after the table, because every offset must be known
        // before any body bytes follow.
        MemoryStream memoryStream = new MemoryStream();
        for (int i = 0; i < this.blocks.Count; i++) {
            binaryWriter.Write(this.blocks[i].nvn().ToByteArray());
            int value = num + (int)memoryStream.Length;
            binaryWriter.Write(value);
            byte[] array = this.blocks[i].gbh();
            memoryStream.Write(array, 0, array.Length);
        }
        st.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
    }
    internal ItemList2 GetEntries() {
        return this.blocks;
    }
}

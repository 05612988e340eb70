/*
 * Serializes a font collection into one table of 18-byte slots indexed by font ID and writes it in
 * a single block to the supplied record writer. Build sizes the table from the last font's ID and
 * then walks the fonts in order. Each named font gets a binary record whose body comes from
 * Os2TableWriter, and that record's header fields fill the font's slot. IDs with no named font get
 * empty records and zeroed slots. All these records also collect in entries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Aspose.Diagram;

internal sealed class FontTableBuilder
{
    private FontCollection fonts;
    private RecordWriter2 output;
    /// <summary>
    /// Holds one record per ID from 0 up to the last named font, in ID order; Build appends without
    /// clearing, so calling it twice repeats the list.
    /// </summary>
    internal List<BinaryRecord> entries = new List<BinaryRecord>();

    public FontTableBuilder(FontCollection p, RecordWriter2 writer)
    {
        fonts = p;
        output = writer;
    }

    internal void Build()
    {
        BinaryRecord sd;
        //表头
        int index;
        byte[] sc;
        int i;
        byte[] tmp;
        int lastId;
        Font f;
        int curId;
        int j;
        byte[] tmp2;
        // Fonts must be non-empty and sorted by ID, since only the last one sets the size; e.g.
        // IDs 0 and 2 give maxId 3, an 86-byte table (3*18+32) and slots at 32, 50 and 68.
        int maxId = this.fonts[this.fonts.Count - 1].ID + 1;
        sc = new byte[maxId * 18 + 32];
        sc[0] = 0x18;//24
        index = 24;

        // The slot count sits at offset 24; stepping 8 leaves bytes 28 to 31 zero, so the first
        // slot starts at 32.
        Array.Copy(BitConverter.GetBytes(maxId), 0, sc, index, 4); index += 8;

        lastId = -1;
        sd = null;
        for (i = 0; i < this.fonts.Count ; i++)
        {
            f = this.fonts[i];
            if (f.Name != null)
            {
                curId = f.ID;
                if (lastId + 1 != curId)//表示发生跳跃
                {
                    //add unname fonts
                    for (j = 0; j < curId - 1 - lastId; j++)
                    {
                        // Fonts with a null name never update lastId, so their IDs fall into this
                        // gap and get an empty record and an untouched zero slot; e.g. lastId 0,
                        // curId 2 adds one.
                        sd = new BinaryRecord();
                        sd.SetHeader(new ShapeRecord6(0, 0, 0, 0, 0));
                        this.entries.Add(sd);
                        index += 18;
                    }
                }

                sd = new BinaryRecord();
                sd.SetIndex(0);
                sd.SetHeader(new ShapeRecord6(215, 0, 0, 0, 66));
                MemoryStream ms = new MemoryStream();
                RecordWriter2 writer = new RecordWriter2(ms);
                Os2TableWriter fontWriter = new Os2TableWriter(f, writer);
                fontWriter.WriteTable();
                sd.SetData(ms.ToArray());

                // The encoded header is put in front of the body, the pair goes through the codec,
                // and the result's length becomes the header's start offset.
                tmp = DiagramRecordBuilder.EncodeOffset(sd.GetHeader(), sd.GetData().Length, 0);
                tmp2 = new byte[tmp.Length + sd.GetData().Length];
                Array.Copy(tmp, 0, tmp2, 0, tmp.Length );
                Array.Copy(sd.GetData(), 0, tmp2, tmp.Length, sd.GetData().Length);
                LzssCodec codec = new LzssCodec();
                sd.SetEncodedData(codec.DecompressBytes(new MemoryStream(tmp2)));
                sd.GetHeader().SetStartOffset(sd.GetEncodedData().Length);
                this.entries.Add(sd);


                // Slot layout: format code, header size, sector size and start offset at 4 bytes
                // each, then 2 bytes of the major version, 18 bytes in all.
                Array.Copy(BitConverter.GetBytes(sd.GetHeader().GetFormatCode()), 0, sc, index, 4); index += 4;
                Array.Copy(BitConverter.GetBytes(sd.GetHeader().GetHeaderSize()), 0, sc, index, 4); index += 4;
                Array.Copy(BitConverter.GetBytes(sd.GetHeader().GetSectorSize()), 0, sc, index, 4); index += 4;
                Array.Copy(BitConverter.GetBytes(sd.GetHeader().GetStartOffset()), 0, sc, index, 4); index += 4;
                Array.Copy(BitConverter.GetBytes(sd.GetHeader().GetMajorVersion()), 0, sc, index, 2); index += 2;

                lastId = curId;
            }
        }

        output.Write(sc, 0, sc.Length);
        this.output.Flush();
    }
}

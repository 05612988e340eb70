/*
 * Collects numbered byte blocks and writes them as one body: a text header of number/offset pairs,
 * followed by every block's bytes in the order they were added. WriteContent runs WriteObjects
 * first because the header length it then records is only set there, alongside the pair count.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.IO;

internal sealed class Block : Canvas2 {
    private ArrayList objectNumbers;
    private List<byte[]> objectData;
    private int headerLength;
    public Block(BlockStore c) : base(c) {
        objectNumbers = new ArrayList();
        objectData = new List<byte[]>();
    }

    internal void AddBlock(int c, byte[] e) {
        objectNumbers.Add(c);
        objectData.Add(e);
    }

    internal int BlockCount() {
        return objectNumbers.Count;
    }

    internal override void WriteContent(PdfWriter2 c) {
        WriteObjects();
        c.tgi(StringTable.xjd(-301245151), StringTable.xjd(-301289676));
        c.tgi(StringTable.xjd(-301248173), objectNumbers.Count);
        c.tgi(StringTable.xjd(-301289690), headerLength);
    }

    private void WriteObjects() {
        MemoryStream stream = new MemoryStream();
        int l;
        PdfWriter2 writer;
        byte[] array;
        try {
            writer = new PdfWriter2(ApplicationInfo2, stream);
            int offset = 0;
            // Offsets are relative to the first block after the header. With blocks of 10 and 20
            // bytes, the header lists offsets 0 and 10.
            for (l = 0; l < objectNumbers.Count; l++) {
                int number = (int)objectNumbers[l];
                writer.tgi(NumberFormatter.FormatInt(number));
                writer.tgi(StringTable.xjd(-301352415));
                writer.tgi(NumberFormatter.FormatInt(offset));
                // Pairs are separated by the same separator that is written between number and
                // offset; the last pair ends with tgk instead.
                if (l < objectNumbers.Count - 1) {
                    writer.tgi(StringTable.xjd(-301352415));
                } else {
                    writer.tgk();
                }
                offset += objectData[l].Length;
            }
            array = stream.ToArray();
        } finally {
            ((IDisposable)stream).Dispose();
        }
        headerLength = array.Length;
        WriteBytes(array, 0, array.Length);
        for (l = 0; l < objectData.Count; l++) {
            byte[] array2 = objectData[l];
            WriteBytes(array2, 0, array2.Length);
        }
    }
}

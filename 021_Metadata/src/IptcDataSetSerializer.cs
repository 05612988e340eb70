/*
 * Reads and writes IPTC data sets as binary records, each a 0x1C marker, a record number, a
 * data-set number, a length and a payload. Unpack starts at an offset and gathers records into
 * envelopes until the data ends or breaks off, then hands them to the shared converter. Pack has
 * the converter build envelopes and writes each one in the same layout.
 */
using System.IO;
using System.Collections.Generic;

using GalnoRas.Metadata.Standards.Iptc;

internal sealed class IptcDataSetSerializer : IIptcCodec
{
    private readonly IptcDataSetConverter _reader;

    private readonly System.Text.Encoding _encoding;

    public IptcDataSetSerializer(System.Text.Encoding encoding)
    {
        _encoding = encoding;
        _reader = new IptcDataSetConverter(true);
    }

    public IptcDataSet[] Unpack(Stream inputStream, long offset)
    {
        var bb = new BinaryStreamCodec(_encoding, true);

        inputStream.Seek(offset, SeekOrigin.Begin);

        var blocks = new List<Envelope>();
        // At least five bytes must remain for a header, and the marker byte is consumed even when
        // the test fails.
        while (inputStream.Position <= inputStream.Length - 5 && inputStream.ReadByte() == 0x1C)
        {
            int overread;

            byte recordNumber = (byte)inputStream.ReadByte();
            byte dataSetNumber = (byte)inputStream.ReadByte();

            int cnt = bb.ReadUInt16(inputStream, 2);
            // A set top bit marks an extended length: the low 15 bits give how many length bytes
            // follow, so 0x8004 means four.
            if (cnt >= 32768)
            {
                overread = cnt & 32767;

                if (inputStream.Length - inputStream.Position < overread)
                {
                    break;
                }

                var raw_cnt = bb.ReadBytes(inputStream, overread);

                if (raw_cnt.Length > 4)
                {
                    throw new System.InvalidOperationException(StringTable.GetTagName(-510363452));
                }

                // build data size
                cnt = 0;
                // The length bytes are taken most significant first: bytes 00 01 00 00 give 65536.
                for (int i = 0; i < raw_cnt.Length; ++i)
                {
                    cnt = cnt | (raw_cnt[raw_cnt.Length - 1 - i] << (i * 8));
                }
            }

            // A payload longer than the remaining data stops reading and keeps the records found
            // so far.
            if (inputStream.Length - inputStream.Position < cnt)
            {
                break;
            }

            byte[] value = bb.ReadBytes(inputStream, cnt);

            var operand = new Envelope(recordNumber, dataSetNumber, cnt, value);
            blocks.Add(operand);
        }

        return this._reader.ConvertAll(blocks.ToArray());
    }

    public byte[] Pack(IEnumerable<IptcDataSet> iptcElements)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            this.Pack(stream, iptcElements);

            return stream.ToArray();
        }
    }

    private void Pack(Stream stream, IEnumerable<IptcDataSet> iptcElements)
    {
        Envelope[] blocks = this._reader.ToDataSetArray(iptcElements);

        this.Pack(stream, blocks);
    }

    private void Pack(Stream stream, Envelope[] blocks)
    {
        BinaryStreamCodec bb = new BinaryStreamCodec(_encoding, true);

        foreach (Envelope block in blocks)
        {
            stream.WriteByte(0x1C);
            stream.WriteByte(block.GetCategory());
            stream.WriteByte(block.GetVersion());

            if (block.GetLength() < 32768)
            {
                bb.WriteUInt16(stream, (ushort)block.GetLength());
            }
            else
            {
                // 32772 is the extended flag 32768 plus 4, which tells Unpack that a four-byte
                // length follows.
                bb.WriteUInt16(stream, (ushort)32772);
                bb.WriteInt32(stream, block.GetLength());
            }

            bb.WriteBytes(stream, block.GetPayload());
        }
    }
}

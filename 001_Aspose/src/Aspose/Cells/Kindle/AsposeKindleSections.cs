/*
 * Defines the section and record types used to read an e-book container. Raw sections are wrapped
 * as image, text, index or resource sections, each checking its own type tag. An index section
 * first parses a fixed header from its bytes, and the main index subclass then uses that header to
 * find an optional tag table and ordering table in the same bytes. The resource section trims its
 * payload and hands it to the OPF reader. The remaining classes are plain holders, and the decoder
 * expands LZ77-style compressed bytes into a growing buffer.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Aspose.Cells.Collections;
using Aspose.Cells.EPUB;

namespace Aspose.Cells.Kindle
{
    class ImageSection : Section
    {
        internal string Ext;

        /// <summary>
        /// Reuses the raw bytes of an existing section under the type "Image", keeping only the
        /// extension passed in.
        /// </summary>
        internal ImageSection(Section s, string ext)
            : base("Image", s.Raw)
        {
            this.Ext = ext;
        }
    }

    class IndexInfoItem
    {
        internal string Title;
        internal string Name;

        internal int FId;
        internal int Offset;
        internal int Position;
        internal int Length;

        internal int Level;
        /// <summary>
        /// Parent and the child range start at -1, so an item has no parent or children until they
        /// are set.
        /// </summary>
        internal int Parent = -1;
        internal int ChildrenStart = -1;
        internal int ChildrenEnd = -1;
    }

    class IndxSection : Section
    {
        internal IndxSectionHeader Header;
        internal IndxSection(byte[] data)
            : base(data)
        {
            // Rejects any section whose type tag is not INDX before reading its header.
            if (Type != "INDX") throw new CellsException(ExceptionType.FileFormat, "INDX Section Header Error");

            this.Header = new IndxSectionHeader();
            int start = 4;
            // Copies the 52 bytes that follow the 4-byte type tag and reverses the whole copy. The
            // thirteen UInt32 values below are then read from the reversed copy in sequence, 4
            // bytes each, which uses all 52 bytes.
            byte[] bs = AzwUtil.SubArray(data, start, 52);
            Aspose.Cells.Internal.Rendering.ArrayUtil.Reverse(bs);
            int offset = 0;
            this.Header.CtocCount = BitConverter.ToUInt32(bs, offset);
            offset += 4;
            this.Header.LigtCount = BitConverter.ToUInt32(bs, offset);
            offset += 4;
            this.Header.Ligt = BitConverter.ToUInt32(bs, offset);
            offset += 4;
            this.Header.Ordt = BitConverter.ToUInt32(bs, offset);
            offset += 4;
            this.Header.Total = BitConverter.ToUInt32(bs, offset);
            offset += 4;
            this.Header.Length = BitConverter.ToUInt32(bs, offset);
            offset += 4;
            this.Header.CodePage = BitConverter.ToUInt32(bs, offset);
            offset += 4;
            this.Header.AnyCount = BitConverter.ToUInt32(bs, offset);
            offset += 4;
            this.Header.IndexOffset = BitConverter.ToUInt32(bs, offset);
            offset += 4;
            this.Header.Gen = BitConverter.ToUInt32(bs, offset);
            offset += 4;
            this.Header.Type = BitConverter.ToUInt32(bs, offset);
            offset += 4;
            this.Header.Nul1 = BitConverter.ToUInt32(bs, offset);
            offset += 4;
            this.Header.TagPartStart = BitConverter.ToUInt32(bs, offset);
            offset += 4;
        }


    }

    class IndxSectionMain : IndxSection
    {
        internal UInt32 TagTableStart;
        internal UInt32 TagTableEnd;
        internal UInt32 CtrlByteCount;

        internal UInt16[] OrDict;

        /// <summary>
        /// The base constructor must run first, because ReadTag locates the tag table through
        /// Header.TagPartStart.
        /// </summary>
        internal IndxSectionMain(byte[] data, string type)
            : base(data)
        {
            this.Type = type;
            ReadTag();
        }

        /// <summary>
        /// True only when ReadTag built an ordering table.
        /// </summary>
        internal bool IsSample
        {
            get { return OrDict != null; }
        }

        internal uint TagTableLength
        {
            // Each tag table entry is 4 bytes (tag, value, mask, end flag), so a 12-byte table
            // holds 3 entries.
            get { return (TagTableEnd - TagTableStart) / 4; }
        }

        internal byte GetTag(int i)
        {
            return this.Raw[this.TagTableStart + i * 4];
        }

        internal byte GetTagValue(int i)
        {
            return this.Raw[this.TagTableStart + i * 4 + 1];
        }

        internal byte GetMask(int i)
        {
            return this.Raw[this.TagTableStart + i * 4 + 2];
        }

        internal byte GetEndFlag(int i)
        {
            return this.Raw[this.TagTableStart + i * 4 + 3];
        }

        /// <summary>
        /// If no TAGX block is found, the method returns early. The tag table bounds stay zero and
        /// OrDict stays null.
        /// </summary>
        internal void ReadTag()
        {
            uint offset = this.Header.TagPartStart;
            string type = Encoding.ASCII.GetString(this.Raw, (int)offset, 4);
            if (type != "TAGX") return;
            // The block has a 12-byte preamble: type, total length, then control byte count. For
            // example, TAGX at 192 with a length of 24 gives entries from 204 up to 216.
            this.TagTableStart = offset + 12;
            this.TagTableEnd = offset + AzwUtil.GetUInt32(this.Raw, (int)offset + 4);
            this.CtrlByteCount = AzwUtil.GetUInt32(this.Raw, (int)offset + 8);

            // Reads four header words at fixed byte offsets 164, 168, 172 and 176. The first two
            // are the ordering flag and the entry count, and the last is the table position.
            uint attr4 = AzwUtil.GetUInt32(this.Raw, 4 * 41);
            uint attr5 = AzwUtil.GetUInt32(this.Raw, 4 * 42);
            int index6 = (int)AzwUtil.GetUInt32(this.Raw, 4 * 43);
            int ordata = (int)AzwUtil.GetUInt32(this.Raw, 4 * 44);

            if (this.Header.CodePage == 65002 || attr4 != 0 || attr5 != 0)
            {
                // Bounds check in long arithmetic to avoid overflow. For example, ordata 1000 and
                // 3 entries read UInt16 values at 1004, 1006 and 1008, which requires a length of
                // at least 1010.
                if (ordata < 0 || (long)ordata + 4 + (long)attr5 * 2 > this.Raw.Length)
                {
                    throw new CellsException(ExceptionType.FileFormat, "INDX Section ORDT Error");
                }
                this.OrDict = new UInt16[(int)attr5];
                for (int i = 0; i < attr5; i++)
                {
                    this.OrDict[i] = AzwUtil.GetUInt16(this.Raw, ordata + 4 + i * 2);
                }
            }

        }

    }

    class IndxSectionTag
    {
        public int Tag;
        public int Count;
        public int Value;
        public int TagValue;

        public IndxSectionTag(int tag, int count, int val, int tagValue)
        {
            this.Tag = tag;
            this.Count = count;
            this.Value = val;
            this.TagValue = tagValue;
        }
    }

    class PdocHeader
    {
        public ushort EncryptionMethod;
        public ushort CompressionMethod = 1;
        public ushort Unknown0002 = 0;
        public uint TextLength = 0; //PDB解压后文本长度
        public ushort TextRecordsCount = 0;
        public ushort TextRecordTextLength = 0; //文本记录最大尺寸
        public ushort Unknown000E = 0;

    }

    class RescSection : Section
    {
        public OpfDocument Opf;
        internal RescSection(Section section)
            : base(section)
        {
            // Only sections tagged RESC are accepted.
            if (this.Type != "RESC")
            {
                throw new CellsException(ExceptionType.FileFormat, "Error on SectionRESC Process");
            }
            // Scans back past trailing zero padding to the last nonzero byte.
            int index = this.Raw.Length - 1;
            while (this.Raw[index] == 0)
            {
                index--;
            }
            // The payload starts after a 16-byte prefix and runs through the last nonzero byte
            // inclusive. With the last nonzero byte at 89, the stream covers bytes 16 to 89, a
            // length of 74.
            using (MemoryStream ms = new MemoryStream(this.Raw, 16, index - 15))
            {
                this.Opf = OpfReader.Read(ms);
                // A resource whose package has no spine or an empty spine is treated as a format
                // error.
                if (Opf.Spine == null || Opf.Spine.ItemRefs.Count == 0)
                {
                    throw new CellsException(ExceptionType.FileFormat, "RESC Section has none spine");
                }
            }
        }
    }


    class SectionInfo
    {
        internal long StartAddress;
        internal long EndAddress;

        internal long Length
        {
            // The end address is exclusive, so the range 100 to 150 has a length of 50.
            get { return EndAddress - StartAddress; }
        }
    }

    class SkeletonItem
    {
        public string Name;
        public int RecordCount;
        public int StartPostion;
        public int Length;
        public List<FragmentItem> Fragments;

        /// <summary>
        /// Fragments is not set here and stays null until assigned.
        /// </summary>
        public SkeletonItem(string name, int count, int pos, int len)
        {
            this.Name = name;
            this.RecordCount = count;
            this.StartPostion = pos;
            this.Length = len;
        }

    }


    class TextSection : Section
    {
        int Size;

        /// <summary>
        /// Keeps only the length of the given bytes. The base gets null raw data, so GetSize
        /// reports the stored length instead.
        /// </summary>
        internal TextSection(byte[] r)
            : base("Text", null)
        {
            Size = r.Length;
        }

        internal override int GetSize()
        {
            return Size;
        }
    }



    class PalmdocDecoder : ISectionDecoder
    {
        public byte[] Decode(byte[] compressedData)
        {
            // Starts the buffer at 1.5 times the input length plus one, since output usually
            // grows.
            ByteArrayList buffer = new ByteArrayList((int)(compressedData.Length * 1.5) + 1);
            int i = 0;
            while (i < compressedData.Length)
            {
                byte b = compressedData[i];
                i++;
                // Bytes 1 to 8 are a count of literal bytes copied unchanged from the input that
                // follows.
                if (b >= 1 && b <= 8)
                {
                    buffer.Add(compressedData, i, b);
                    i += b;
                }
                else if (b < 128)
                {
                    buffer.Add(b);
                }
                else if (b >= 0xc0)
                {
                    buffer.Add((byte)32);
                    buffer.Add((byte)(b ^ 128));
                }
                else if (i < compressedData.Length)
                {
                    int distanceAndLength = b << 8 | compressedData[i];
                    i++;
                    // Distance is bits 3 to 13 and length is the low 3 bits plus 3, giving 3 to
                    // 10. For example, 0x80 0x0A yields distance 1 and length 5.
                    int dist = distanceAndLength >> 3 & 0x7ff;
                    int l = (distanceAndLength & 7) + 3;
                    //https://en.wikipedia.org/wiki/PalmDOC
                    if (dist > 0 && dist > l)
                    {
                        buffer.Add(buffer, buffer.Count - dist, l);
                    }
                    else
                    {
                        for (int j = 0; j < l; j++)
                            buffer.Add(buffer[buffer.Count - dist]);
                    }
                }
            }

            var r = buffer.ToArray(true);
            return r;
        }
    }
}

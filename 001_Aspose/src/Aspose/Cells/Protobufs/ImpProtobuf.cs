/*
 * Reads protobuf-encoded values from one byte buffer through a single cursor, pos, which each Read
 * method moves past what it consumed. Nested messages are bounded by a stack of end positions.
 * ReadLength reads a length and pushes the current end; ReadTag, on reaching that end, pops the
 * outer end back and returns a tag with field index 0, so a reader can loop on ReadTag until it
 * sees field 0. Packed repeated fields are read by the array methods, and SkipField steps over a
 * field by its wire type. PackedFields, ProtobufTag and ProtobufUtil provide growable arrays, the
 * reused tag object and zig-zag decoding.
 */
using Aspose.Cells.Collections;
using System;
using System.Collections;
using System.Text;

namespace Aspose.Cells.Protobufs
{
    /// <summary>
    /// Reads protobuf encoded values from a byte buffer.
    /// </summary>
    internal class ImpProtobuf
    {
        private byte[] buffer;
        internal int pos;
        /// <summary>
        /// One ProtobufTag object is reused by every ReadTag call, so its FieldIndex and WireType
        /// must be copied out before the next tag is read.
        /// </summary>
        private ProtobufTag tag;
        /// <summary>
        /// The exclusive end of the message being read. It starts at the buffer length and moves in
        /// and out through PushLimit, ReadTag and PopLimit.
        /// </summary>
        internal int CurrentEndPos;
        /// <summary>
        /// Outer end positions saved by PushLimit, with the innermost saved one last.
        /// </summary>
        internal IntArrayList CachedEndPos;
        /// <summary>
        /// Sizes in bytes: fixed fields take 4 or 8 bytes, and a varint carries 7 bits per byte, so
        /// it needs at most 5 bytes for 32 bits or 10 for 64.
        /// </summary>
        private readonly int Fixed32Size = 4;
        private readonly int Fixed64Size = 8;
        private readonly int MaxVarint32Size = 5;
        private readonly int MaxVarint64Size = 10;
        private readonly int MaxVarintSize = 10;

        internal ImpProtobuf(byte[] buffer, PackedFields fields)
        {
            this.buffer = buffer;
            // The cursor starts at 0, the whole buffer is the current limit, and no limits are
            // saved.
            CurrentEndPos = buffer.Length;
            CachedEndPos = new IntArrayList();
            tag = new ProtobufTag();
        }

        internal bool IsEnd
        {
            get
            {
                // Compares against the whole buffer, not CurrentEndPos, so it stays false at the
                // end of a nested message.
                return pos >= buffer.Length;
            }
        }

        internal ProtobufTag ReadTag()
        {
            // At the limit no byte is read. The saved outer end is restored if there is one, and
            // the shared tag is returned with field index 0.
            if (pos >= CurrentEndPos)
            {
                if (CachedEndPos.Count > 0)
                {
                    int last = CachedEndPos.Count - 1;
                    CurrentEndPos = CachedEndPos[last];
                    CachedEndPos.RemoveAt(last);
                }
                tag.FieldIndex = ProtobufTag.EndFieldIndex;
                return tag;
            }

            int value = ReadRawVarint32();
            // The field number sits above the low three bits and the wire type in them. For
            // example, 0x08 gives field 1 with wire type 0, and 0x12 (18) gives field 2 with wire
            // type 2.
            tag.FieldIndex = value >> 3;
            tag.WireType = (WireType)(value & 7);
            return tag;
        }

        internal void Skip(int size)
        {
            // No bounds check is made here.
            pos += size;
        }

        internal void SkipField(WireType protoDataType)
        {
            // Moves pos past one field's value: a varint up to its last byte, 4 or 8 bytes for
            // fixed fields, or a length prefix plus that many bytes. Any other wire type throws
            // the shared InvalidDataException.
            switch (protoDataType)
            {
                case WireType.Varint:
                    SkipVarint();
                    break;
                case WireType.Fixed32:
                    pos += Fixed32Size;
                    break;
                case WireType.Fixed64:
                    pos += Fixed64Size;
                    break;
                case WireType.LengthDelimited:
                    int length = ReadRawVarint32();
                    pos += length;
                    break;
                default:
                    throw ProtobufUtil.InvalidDataException;
            }
        }

        private void SkipVarint()
        {
            // A varint ends at the first byte below 128 (high bit clear); if none of the next 10
            // bytes ends it, the data is rejected.
            for (int i = 0; i < MaxVarintSize; i++)
            {
                if (buffer[pos++] < 128)
                {
                    return;
                }
            }
            throw ProtobufUtil.InvalidDataException;
        }

        public double ReadDouble()
        {
            double value = BitConverter.ToDouble(buffer, pos);
            pos += 8;
            return value;
        }

        public float ReadFloat()
        {
            float value = BitConverter.ToSingle(buffer, pos);
            pos += 4;
            return value;
        }

        public long ReadUInt64()
        {
            long value = ReadRawVarint64();
            return value;
        }

        public long ReadInt64()
        {
            return ReadRawVarint64();
        }

        public int ReadInt32()
        {
            return ReadRawVarint32();
        }

        public long ReadFixed64()
        {
            long value = BitConverter.ToInt64(buffer, pos);
            pos += 8;
            return value;
        }

        public uint ReadFixed32()
        {
            uint value = BitConverter.ToUInt32(buffer, pos);
            pos += 4;
            return value;
        }

        public bool ReadBool()
        {
            // Read as a 64-bit varint, so a nonzero value of any width counts as true.
            return ReadRawVarint64() != 0L;
        }

        public string ReadString()
        {
            int length = ReadRawVarint32();
            // The length is checked against what is left of the whole buffer before UTF-8
            // decoding. A negative length can come from a varint that sets bit 31.
            if (length < 0 || length > buffer.Length - pos)
                throw ProtobufUtil.InvalidDataException;
            string value = Encoding.UTF8.GetString(buffer, pos, length);
            pos += length;
            return value;
        }

        internal byte[] ReadBytes()
        {
            int length = ReadRawVarint32();
            if (length < 0 || length > buffer.Length - pos)
                throw ProtobufUtil.InvalidDataException;
            // Returns a new array, so the result does not share storage with the buffer.
            byte[] bytes = new byte[length];
            Buffer.BlockCopy(buffer, pos, bytes, 0, bytes.Length);
            pos += length;
            return bytes;
        }

        internal byte[] ReadBytes(int l)
        {
            if (l < 0 || l > buffer.Length - pos)
                throw ProtobufUtil.InvalidDataException;
            byte[] bytes = new byte[l];
            Buffer.BlockCopy(buffer, pos, bytes, 0, bytes.Length);
            pos += l;
            return bytes;
        }

        public uint ReadUInt32()
        {
            // Reinterprets the varint bits as unsigned: a value with bit 31 set becomes a number
            // above int.MaxValue instead of a negative one.
            return (uint)ReadRawVarint32();
        }

        internal ArrayList ReadUInt32Array()
        {
            // A packed field is a varint byte length followed by varints until pos reaches the
            // start plus that length. Values are boxed as uint, and any failure inside, such as
            // running off the buffer, surfaces as ArgumentException.
            try
            {
                ArrayList list = new ArrayList();
                int length = ReadInt32();
                int end = pos + length;
                while (pos < end)
                {
                    list.Add(ReadUInt32());
                }
                return list;
            }
            catch (Exception)
            {
                throw new ArgumentException("Field type is invalid!");
            }
        }

        internal ArrayList ReadInt32Array()
        {
            try
            {
                // Same layout as ReadUInt32Array, with entries boxed as int.
                ArrayList list = new ArrayList();
                int length = ReadInt32();
                int end = pos + length;
                while (pos < end)
                {
                    list.Add(ReadInt32());
                }
                return list;
            }
            catch (Exception)
            {
                throw new ArgumentException("Field type is invalid!");
            }
        }

        internal ArrayList ReadInt64Array()
        {
            try
            {
                // Same layout as ReadUInt32Array, with entries boxed as long.
                ArrayList list = new ArrayList();
                int length = ReadInt32();
                int end = pos + length;
                while (pos < end)
                {
                    list.Add(ReadInt64());
                }
                return list;
            }
            catch (Exception)
            {
                throw new ArgumentException("Field type is invalid!");
            }
        }

        public int ReadEnum()
        {
            return ReadRawVarint32();
        }

        public int ReadSFixed32()
        {
            int value = BitConverter.ToInt32(buffer, pos);
            pos += 4;
            return value;
        }

        public long ReadSFixed64()
        {
            long value = BitConverter.ToInt64(buffer, pos);
            pos += 8;
            return value;
        }

        public int ReadSInt32()
        {
            // Zig-zag stores small signed values as small unsigned ones; see DecodeZigZag32 for
            // the mapping.
            return ProtobufUtil.DecodeZigZag32(ReadRawVarint32());
        }

        public long ReadSInt64()
        {
            return ProtobufUtil.DecodeZigZag64(ReadRawVarint64());
        }

        internal int ReadLength()
        {
            // Reads a nested message length and narrows the limit to it; ReadTag restores the
            // outer limit once pos reaches the new end.
            int length = ReadRawVarint32();
            PushLimit(length);
            return length;
        }

        internal void PushLimit(int ret)
        {
            // Saves the outer end before replacing it, so nested limits form a stack. Example: at
            // pos 10 with length 5 the end becomes 15 and the previous end is saved.
            CachedEndPos.Add(CurrentEndPos);
            CurrentEndPos = pos + ret;
        }

        internal void PopLimit()
        {
            // Restores only when more than one end is saved, so the bottom entry stays on the
            // stack.
            if (CachedEndPos.Count > 1)
            {
                int last = CachedEndPos.Count - 1;
                CurrentEndPos = CachedEndPos[last];
                CachedEndPos.RemoveAt(last);
            }
        }

        internal long ReadRawVarint64()
        {
            // Fast path: a single byte below 128 is the whole value.
            long result = buffer[pos++];
            if (result < 128L)
            {
                return result;
            }

            // Each later byte adds its low 7 bits at the next 7-bit position, stopping at the
            // first byte below 128. Example: 0xAC 0x02 gives 0x2C | (2 << 7) = 300.
            result &= 127L;
            int shift = 7;
            do
            {
                byte next = buffer[pos++];
                result |= (long)(next & 127) << shift;
                if (next < 128)
                {
                    return result;
                }
                shift += 7;
            } while (shift < 64);
            // After ten bytes the loop stops and returns what it has, even if the last byte had
            // its high bit set.
            return result;
        }

        internal int ReadRawVarint32()
        {
            int result = buffer[pos++];
            if (result < 128)
            {
                return result;
            }

            result &= 127;
            // Five bytes cover 32 bits; bits of the fifth byte that shift past bit 31 are lost.
            for (int shift = 7; shift < 35; shift += 7)
            {
                int next = buffer[pos++];
                result |= (next & 127) << shift;
                if (next < 128)
                {
                    return result;
                }
            }

            // Discard the upper bytes of a value encoded as a 64-bit varint.
            for (int i = 0; i < 5; i++)
            {
                if (buffer[pos++] < 128)
                {
                    return result;
                }
            }
            // Neither loop found a final byte within ten bytes, so the varint is malformed.
            throw ProtobufUtil.InvalidDataException;
        }
    }

    internal class PackedFields
    {
        /// <summary>
        /// One count is shared by all three arrays, so mixing the Add methods between Reset calls
        /// advances the same index.
        /// </summary>
        internal int pos;
        internal int[] Int32Array;
        internal uint[] UInt32Array;
        internal long[] Int64Array;

        internal int Length
        {
            get
            {
                return pos;
            }
        }

        internal void AddInt32(int v)
        {
            // Each array starts at 64 entries and doubles when full, copying the pos entries
            // already stored; the 65th AddInt32 moves 64 values into a 128-entry array.
            if (Int32Array == null)
            {
                Int32Array = new int[64];
            }
            else if (pos >= Int32Array.Length)
            {
                int[] newArray = new int[Int32Array.Length * 2];
                Array.Copy(Int32Array, 0, newArray, 0, pos);
                Int32Array = newArray;
            }
            Int32Array[pos++] = v;
        }

        internal void AddUInt32(uint v)
        {
            if (UInt32Array == null)
            {
                UInt32Array = new uint[64];
            }
            else if (pos >= UInt32Array.Length)
            {
                uint[] newArray = new uint[UInt32Array.Length * 2];
                Array.Copy(UInt32Array, 0, newArray, 0, pos);
                UInt32Array = newArray;
            }
            UInt32Array[pos++] = v;
        }

        internal void AddInt64(long v)
        {
            if (Int64Array == null)
            {
                Int64Array = new long[64];
            }
            else if (pos >= Int64Array.Length)
            {
                long[] newArray = new long[Int64Array.Length * 2];
                Array.Copy(Int64Array, 0, newArray, 0, pos);
                Int64Array = newArray;
            }
            Int64Array[pos++] = v;
        }

        internal void Reset()
        {
            // Only the count is cleared; the arrays and their old contents are kept for reuse.
            pos = 0;
        }
    }

    internal class ProtobufTag
    {
        /// <summary>
        /// Protobuf field numbers start at 1, so 0 serves as the end-of-message marker that ReadTag
        /// returns.
        /// </summary>
        internal const int EndFieldIndex = 0;
        internal WireType WireType;
        internal int FieldIndex;

        internal ProtobufTag()
        {
        }

        internal ProtobufTag(int fieldIndex, WireType wireType)
        {
            FieldIndex = fieldIndex;
            this.WireType = wireType;
        }

        internal static ProtobufTag EndTag = new ProtobufTag(EndFieldIndex, Aspose.Cells.Protobufs.WireType.Varint);
    }

    internal class ProtobufUtil
    {
        public static int DecodeZigZag32(int n)
        {
            // The low bit gives the sign and the rest the magnitude, so 0→0, 1→-1, 2→1 and 3→-2.
            // For 3: (3 >>> 1) = 1, -(3 & 1) = -1, and 1 ^ -1 = -2. The shift is done as uint so
            // the sign bit is not copied in.
            return (int)((uint)n >> 1) ^ -(n & 1);
        }

        public static long DecodeZigZag64(long n)
        {
            // Same mapping for 64-bit values, shifting as ulong.
            return (long)((ulong)n >> 1) ^ -(n & 1L);
        }

        /// <summary>
        /// A single exception object is created once and thrown from every failure site that uses
        /// it, rather than a new one per error.
        /// </summary>
        internal static CellsException InvalidDataException = new CellsException(ExceptionType.InvalidData, "Invalid data in .number files.");
    }
}

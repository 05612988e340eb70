/*
 * Decompresses Snappy-format blocks, and iWork archive streams made of such blocks. UncompressIwa
 * reads each chunk's header, decompresses the chunk with Decompress and joins the results in
 * order. Decompress reads the varint uncompressed length, allocates the output and walks the tags.
 * Each tag byte is looked up in opLookupTable for a length, the high offset bits and a count of
 * extra bytes. The tag is then either a literal copied from the input by CopyLiteral or a
 * back-reference copied from earlier output by CopyCopy. Tags are read on a fast path while more
 * than five input bytes remain, and by DecompressTagSlow for the rest; no state is kept between
 * calls.
 */
using Aspose.Cells.Collections;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Aspose.Cells.Snappy
{
    /// <summary>
    /// Snappy block decompressor.
    /// </summary>
    internal class SnappyDecompressor
    {
        public SnappyDecompressor()
        {

        }

        /// <summary>
        /// The high bit of a varint byte; when it is set, another length byte follows.
        /// </summary>
        private const int bitMask = 128;

        /// <summary>
        /// Indexed by the number of extra tag bytes, it keeps that many low bytes of a 4-byte read;
        /// index 2 keeps 0xFFFF, the two bytes after the tag.
        /// </summary>
        private static readonly uint[] wordmask = new uint[]
        {
            0,      // 0
			0xFF,   // 1
			0xFFFF, // 2
			0xFFFFFF,   // 3
            0xFFFFFFFF  // 4
 
        };


        // Lookup table used to obtain information about how to parse each tag of the compressed data.
        private static readonly ushort[] opLookupTable = new ushort[]
        {

            0x0001, 0x0804, 0x1001, 0x2001, 0x0002, 0x0805, 0x1002, 0x2002,
            0x0003, 0x0806, 0x1003, 0x2003, 0x0004, 0x0807, 0x1004, 0x2004,
            0x0005, 0x0808, 0x1005, 0x2005, 0x0006, 0x0809, 0x1006, 0x2006,
            0x0007, 0x080a, 0x1007, 0x2007, 0x0008, 0x080b, 0x1008, 0x2008,
            0x0009, 0x0904, 0x1009, 0x2009, 0x000A, 0x0905, 0x100A, 0x200A,
            0x000B, 0x0906, 0x100B, 0x200B, 0x000C, 0x0907, 0x100C, 0x200C,
            0x000D, 0x0908, 0x100D, 0x200D, 0x000E, 0x0909, 0x100E, 0x200E,
            0x000F, 0x090A, 0x100F, 0x200F, 0x0010, 0x090B, 0x1010, 0x2010,
            0x0011, 0x0A04, 0x1011, 0x2011, 0x0012, 0x0A05, 0x1012, 0x2012,
            0x0013, 0x0A06, 0x1013, 0x2013, 0x0014, 0x0A07, 0x1014, 0x2014,
            0x0015, 0x0A08, 0x1015, 0x2015, 0x0016, 0x0A09, 0x1016, 0x2016,
            0x0017, 0x0A0A, 0x1017, 0x2017, 0x0018, 0x0A0B, 0x1018, 0x2018,
            0x0019, 0x0B04, 0x1019, 0x2019, 0x001A, 0x0B05, 0x101A, 0x201A,
            0x001B, 0x0B06, 0x101B, 0x201B, 0x001C, 0x0B07, 0x101C, 0x201C,
            0x001D, 0x0B08, 0x101D, 0x201D, 0x001E, 0x0B09, 0x101E, 0x201E,
            0x001F, 0x0B0A, 0x101F, 0x201F, 0x0020, 0x0B0B, 0x1020, 0x2020,
            0x0021, 0x0C04, 0x1021, 0x2021, 0x0022, 0x0C05, 0x1022, 0x2022,
            0x0023, 0x0C06, 0x1023, 0x2023, 0x0024, 0x0C07, 0x1024, 0x2024,
            0x0025, 0x0C08, 0x1025, 0x2025, 0x0026, 0x0C09, 0x1026, 0x2026,
            0x0027, 0x0C0A, 0x1027, 0x2027, 0x0028, 0x0C0B, 0x1028, 0x2028,
            0x0029, 0x0D04, 0x1029, 0x2029, 0x002A, 0x0D05, 0x102A, 0x202A,
            0x002B, 0x0D06, 0x102B, 0x202B, 0x002C, 0x0D07, 0x102C, 0x202C,
            0x002D, 0x0D08, 0x102D, 0x202D, 0x002E, 0x0D09, 0x102E, 0x202E,
            0x002F, 0x0D0A, 0x102F, 0x202F, 0x0030, 0x0D0B, 0x1030, 0x2030,
            0x0031, 0x0E04, 0x1031, 0x2031, 0x0032, 0x0E05, 0x1032, 0x2032,
            0x0033, 0x0E06, 0x1033, 0x2033, 0x0034, 0x0E07, 0x1034, 0x2034,
            0x0035, 0x0E08, 0x1035, 0x2035, 0x0036, 0x0E09, 0x1036, 0x2036,
            0x0037, 0x0E0A, 0x1037, 0x2037, 0x0038, 0x0E0B, 0x1038, 0x2038,
            0x0039, 0x0F04, 0x1039, 0x2039, 0x003A, 0x0F05, 0x103A, 0x203A,
            0x003B, 0x0F06, 0x103B, 0x203B, 0x003C, 0x0F07, 0x103C, 0x203C,
            0x0801, 0x0F08, 0x103D, 0x203D, 0x1001, 0x0F09, 0x103E, 0x203E,
            0x1801, 0x0F0A, 0x103F, 0x203F, 0x2001, 0x0F0B, 0x1040, 0x2040
        };


        /// <summary>
        /// Decompresses an iWork archive stream made of chunks, each preceded by a 4-byte little-endian header
        /// whose upper three bytes hold the chunk length.
        /// </summary>
        /// <param name="fs"></param>
        /// <returns></returns>
        public byte[] UncompressIwa(Stream fs)
        {
            // Chunks are decompressed one at a time and kept until the stream ends, then joined in
            // order.
            List<byte[]> list = new List<byte[]>();
            while (true)
            {
                byte[] prefix = new byte[4];
                int count = fs.Read(prefix, 0, 4);
                // A partial or missing header ends the stream, so trailing bytes shorter than a
                // header are ignored.
                if (count < 4)
                    break;

                // The header's low byte is dropped and the upper three bytes give the chunk size.
                // Header bytes 00 10 00 00 read as 0x1000, which shifted right by 8 gives 16.
                int outputSize = (int)(BitConverter.ToUInt32(prefix, 0) >> 8);
                prefix = new byte[outputSize];
                int read = 0;
                // Stream.Read may return fewer bytes than asked, so reading repeats until the
                // chunk is complete or the stream runs dry; only the bytes actually read are
                // decompressed.
                while (read < outputSize)
                {
                    int r = fs.Read(prefix, read, outputSize - read);
                    if (r <= 0)
                        break;
                    read += r;
                }
                var buffer = Decompress(prefix, 0, read);
                list.Add(buffer);
            }
            // A single chunk is returned as is, without a copy; with no chunks the join below
            // gives an empty array.
            if (list.Count == 1)
            {
                var buffer = list[0];
                return buffer;
            }
            else
            {
                // The first pass sums the lengths to size the result exactly, and the second
                // copies each chunk at the running offset.
                int realCount = 0;
                foreach (var item in list)
                {
                    realCount += item.Length;
                }
                var buff = new byte[realCount];
                realCount = 0;
                foreach (var item in list)
                {
                    Buffer.BlockCopy(item, 0, buff, realCount, item.Length);
                    realCount += item.Length;
                }
                return buff;
            }
        }


        // Decompresses the input byte string.
        internal byte[] Decompress(byte[] compressed, int compressedOffset, int compressedSize)
        {
            int outputSize = 0;
            int n = 0;
            // readBuf ends on the first tag byte. The length prefix is little-endian base 128:
            // bytes 0x80 0x01 give 0 | (1 << 7) = 128.
            int readBuf = 0;
            // readBuf counts the bytes of the varint length prefix. n gives the number of bits to shift left by.

            do
            {
                // An n above 28 means a sixth length byte, more than a 32-bit length needs;
                // running past the input is rejected as well.
                if (readBuf >= compressedSize + compressedOffset || n > 28)
                    throw new System.InvalidOperationException("Corrupt uncompressed length");
                outputSize |= (compressed[readBuf] & 0x7F) << n;
                n += 7;
                readBuf++;
            } while ((compressed[readBuf - 1] & bitMask) != 0);

            // Each compressed byte expands to at most 64 bytes of output.
            if (outputSize < 0 || (long)outputSize > (long)(compressedSize + compressedOffset - readBuf) * 64)
                throw new System.InvalidOperationException("Corrupt uncompressed length");


            // Sized exactly to the declared length, so the later bounds checks against
            // output.Length also enforce that length.
            byte[] output = new byte[outputSize];        // 最终解压数据

            // The tag stream starts right after the length bytes, and its size is whatever remains
            // of the input.
            Decompress(compressed, readBuf, compressedSize + compressedOffset - readBuf, output, 0, output.Length);
            return output;
        }


        /// <summary>
        /// Decompress data from input into output. This is the fast path, which assumes we have enough space to decompress the data.
        /// </summary>
        internal int Decompress(byte[] input, int inputOffset, int inputSize, byte[] output, int outputOffset, int outputLimit)
        {
            int ipLimit = inputOffset + inputSize;
            // op is the next write position, and its final value is returned, so the result equals
            // outputOffset plus the bytes produced.
            int op = outputOffset;
            int ip = inputOffset;
            // The fast path reads 4 bytes after each tag without checking, so it runs only while
            // more than five bytes remain; the tail goes to DecompressTagSlow.
            while (ip < ipLimit - 5)
            {
                byte nextByte = input[ip++];

                // Lookup table:
                //	bits 0-7	Literal or copy length.
                //	bits 8-10	High bits of the copy offset.
                //	bits 11-15	Number of extra bytes to read after the tag.

                ushort lookupByte = opLookupTable[nextByte];
                // The top five bits of the table entry give the count of extra bytes, 0 to 4, that
                // follow the tag.
                byte byteLength = (byte)(lookupByte >> 11);
                // Reads four bytes and masks off those that are not part of this tag, so a tag
                // with one extra byte keeps only the low 8 bits.
                uint mask = BitConverter.ToUInt32(input, ip) & wordmask[byteLength];
                // Skips only the extra bytes this tag actually uses.
                ip += (lookupByte >> 11);
                int opLength = lookupByte & 0xff;


                // Literal

                if ((nextByte & 0x03) == 0)
                {
                    // The literal length is the table's length plus the extra bytes; a value too
                    // large for int turns negative and is rejected.
                    int literalLength = (int)(opLength + mask);
                    if (literalLength <= 0)
                        throw new System.InvalidOperationException("Corrupt literal length");
                    CopyLiteral(input, ip, output, op, literalLength);
                    ip += literalLength;
                    op += literalLength;
                }
                // Copy

                else
                {
                    // Bits 8-10 of the entry are the offset's high bits and are already in place;
                    // the extra bytes supply the low part.
                    int offset = lookupByte & 0x700;

                    offset += ((int)mask);
                    // A copy tag reads nothing more from the input and only advances the output.
                    CopyCopy(output, opLength, op, outputLimit, offset);
                    op += opLength;
                }
            }

            while (ip < ipLimit)
            {
                // Index 0 of the result is the new input position and index 1 the new output
                // position.
                int[] r = DecompressTagSlow(input, ip, output, outputLimit, outputOffset, op);
                ip = r[0];
                op = r[1];
            }

            return op;
        }


        /// <summary>
        /// Decompress the tag in the input and write it to the output, then return the updated input and output indices.
        /// Used where not enough bytes are left in the input for the fast path.
        /// </summary>
        private static int[] DecompressTagSlow(byte[] input, int ipIndex, byte[] output, int outputLimit, int outputOffset, int opIndex)
        {
            byte nextByte = input[ipIndex++];
            ushort lookup = opLookupTable[nextByte];
            byte lookupByte = (byte)(lookup >> 11);
            // Builds the same value as the fast path's masked read but touches only the extra
            // bytes this tag needs, so it reads no input beyond the tag.
            uint mask = 0;
            if (lookupByte >= 4)
                mask = ((input[ipIndex + 3] & 0xFFU) << 24);
            if (lookupByte >= 3)
                mask |= ((input[ipIndex + 2] & 0xFFU) << 16);
            if (lookupByte >= 2)
                mask |= ((input[ipIndex + 1] & 0xFFU) << 8);
            if (lookupByte >= 1)
                mask |= input[ipIndex] & 0xFFU;
            ipIndex += lookupByte;
            int opLength = lookup & 0xff;
            if ((nextByte & 0x03) == 0)
            { // Literal
                int literalLength = (int)(opLength + mask);
                if (literalLength <= 0)
                    throw new System.InvalidOperationException("Corrupt literal length");
                CopyLiteral(input, ipIndex, output, opIndex, literalLength);
                ipIndex += (int)literalLength;
                opIndex += (int)literalLength;
            }
            else
            {
                int offset = (lookup & 0x700);
                offset += ((int)mask);
                CopyCopy(output, opLength, opIndex, outputLimit, offset);
                opIndex += opLength;
            }
            return new int[] { ipIndex, opIndex };
        }

        /// <summary>
        /// Copy length bytes from the input to the output.
        /// </summary>
        /// <param name="input">Input.</param>
        /// <param name="ipIndex">Offset to read from in the input.</param>
        /// <param name="output">Output</param>
        /// <param name="opIndex">Offset to write to in the output.</param>
        /// <param name="length">Number of bytes to copy.</param>
        private static void CopyLiteral(byte[] input, int ipIndex, byte[] output, int opIndex, int length)
        {
            Debug.Assert(length > 0);
            Debug.Assert(ipIndex >= 0);
            Debug.Assert(opIndex >= 0);

            // Both input and output must hold the whole literal; otherwise the data is treated as
            // corrupt.
            int outRemaining = output.Length - opIndex;
            int inRemaining = input.Length - ipIndex;

            if (inRemaining < length || outRemaining < length)
                throw new System.InvalidOperationException("Corrupt literal length");

            // A short literal with room on both sides is covered by two 8-byte copies. They may
            // write up to 16 - length bytes beyond it, in positions where the following output
            // goes.
            if (length <= 16 && outRemaining >= 16 && inRemaining >= 16)
            {
                Buffer.BlockCopy(input, ipIndex, output, opIndex, 8);
                Buffer.BlockCopy(input, ipIndex + 8, output, opIndex + 8, 8);
            }

            else
            {
                // Rounds the length down to a multiple of 8: for 21 this gives 16, copied as two
                // 8-byte blocks, and the remaining 5 bytes are copied one at a time.
                int eightLen = (int)(length & 0xFFFFFFF8);
                if (eightLen <= 64)
                {
                    for (int i = 0; i < eightLen; i += 8)
                    {
                        Buffer.BlockCopy(input, ipIndex + i, output, opIndex + i, 8);
                    }
                    int remainingCount = length & 0x07;
                    for (int i = 0; i < remainingCount; i++)
                    {
                        output[opIndex + eightLen + i] = input[ipIndex + eightLen + i];
                    }
                }

                else
                {
                    // Literals longer than 71 bytes use one block copy.
                    Buffer.BlockCopy(input, ipIndex, output, opIndex, (int)length);
                }
            }
        }

        /// <summary>
        /// Spare room a copy needs past its end before IncrementalCopyFastPath may run, because
        /// that path writes 8-byte blocks beyond the requested length.
        /// </summary>
        private const int MAX_INCREMENT_COPY_OVERFLOW = 10;

        /// <summary>
        /// Copies bytes that were already decompressed to the current output position.
        /// </summary>
        /// <param name="length">Length of the copy.</param>
        /// <param name="copyOffset">Distance back from the current output position to copy from.</param>
        private static void CopyCopy(byte[] output, int length, int opIndex, int outputLimit, int copyOffset)
        {

            int outRemaining = outputLimit - opIndex;
            // The source lies copyOffset bytes behind the write position, in output already
            // produced.
            int srcIndex = opIndex - copyOffset;

            // Rejects a zero or negative offset, a source before the start of the array, and a
            // copy longer than the room left up to outputLimit.
            if (copyOffset <= 0 || srcIndex < 0 || length > outRemaining)
                throw new System.InvalidOperationException("Corrupt copy offset");

            // With an offset of at least 8, the first 8-byte block does not overlap its source.
            // The second block reads bytes the first may just have written, so a repeating pattern
            // with period 8 or more comes out right.
            if (length <= 16 && copyOffset >= 8 && outRemaining >= 16)
            {
                Buffer.BlockCopy(output, srcIndex, output, opIndex, 8);
                Buffer.BlockCopy(output, srcIndex + 8, output, opIndex + 8, 8);
            }

            else
            {
                // The 8-byte fast path is used only when it can overrun the end safely; near the
                // end of the output the byte-by-byte copy runs instead.
                if (outRemaining >= length + MAX_INCREMENT_COPY_OVERFLOW)
                {
                    IncrementalCopyFastPath(output, srcIndex, opIndex, length);
                }
                else
                {
                    IncrementalCopy(output, srcIndex, output, opIndex, length);
                }
            }
        }

        /// <summary>
        /// Copies one byte at a time, moving forward, so an overlapping source repeats the pattern:
        /// offset 1 and length 4 write the previous byte four times. The do loop always copies at
        /// least once, so length must be at least 1.
        /// </summary>
        private static void IncrementalCopy(byte[] source, int srcIndex, byte[] output, int opIndex, int length)
        {

            Debug.Assert(source != null);
            Debug.Assert(output != null);
            Debug.Assert(srcIndex + length <= source.Length);
            Debug.Assert(opIndex + length <= output.Length);
            do
            {
                output[opIndex++] = source[srcIndex++];
            } while (--length > 0);
        }

        /// <summary>
        /// 内存复制
        /// </summary>
        /// <param name="output">缓冲数组</param>
        /// <param name="srcIndex"></param>
        /// <param name="opIndex"></param>
        /// <param name="length"></param>
        private static void IncrementalCopyFastPath(byte[] output, int srcIndex, int opIndex, int length)
        {

            // Count of initial 8-byte copies.
            int j = 0;

            // While the gap between source and destination is under 8, each 8-byte copy extends
            // the pattern and the gap doubles. For offset 3 the gaps are 3 and then 6, after which
            // j is 9 and the gap is 12.
            while ((opIndex + j - srcIndex) < 8)
            {
                Buffer.BlockCopy(output, srcIndex, output, opIndex + j, 8);
                j += (opIndex + j - srcIndex);
            }

            // The gap is now at least 8 and a multiple of the offset, so plain 8-byte block copies
            // from the source continue the pattern; the last block can run up to 7 bytes past
            // length.
            for (int i = 0; i < length - j; i += 8)
            {
                Buffer.BlockCopy(output, srcIndex + i, output, opIndex + j + i, 8);
            }
        }
    }
}

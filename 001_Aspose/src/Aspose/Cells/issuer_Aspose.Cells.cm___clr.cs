/*
 * Compresses and decompresses byte arrays in zlib format through ProxyStream over a MemoryStream,
 * and returns null instead of throwing when anything fails. Decompress can reserve room in front
 * of the inflated bytes. With extendWZ it reserves 22 bytes, which it fills with a fixed four-byte
 * key, a width and height scaled by the DPI, the DPI itself and an XOR check value over those
 * fields. With isEmf it reserves 512 bytes that stay zero. If the inflated data already begins
 * with that key, the 22-byte prefix is dropped instead of filled.
 */
using System;
using System.Linq;
using System.IO;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
namespace Aspose.Cells
{
    /// <summary>
    /// This class contains helper functions of compressing/decompressing using zlib format.
    /// </summary>
    internal sealed class WmfHeaderCodec
    {
        /// <summary>
        /// Compress data using zlib format.
        /// </summary>
        /// <param name="data">The input data.</param>
        /// <returns>The output data.</returns>
        [BoolFlag(false)]
        public static byte[] Compress(byte[] data)
        {
            try
            {
                MemoryStream stream = new MemoryStream();
                ProxyStream zip = new ProxyStream(stream, efw.Compress, CompressionMethod.BestCompression, hos.Zlib, true);
                zip.Write(data, 0, data.Length);
                // The zlib stream is closed before ToArray, so the memory stream is read only
                // after the compressor has finished.
                zip.Close();
                data = stream.ToArray();
                stream.Close();
                return data;
            }
            catch
            {
                // Any failure during compression, including a null data argument, gives null
                // rather than an exception.
                return null;
            }
        }

        /// <summary>
        /// Decompress data from zlib format.
        /// </summary>
        /// <param name="data">The data to decompress.</param>
        /// <returns>The decompressed data.</returns>
        [BoolFlag(false)]
        public static byte[] Decompress(bool extendWZ, bool isEmf, int width, int height, int dpiX, byte[] data, int unCompressedSizeExpect)
        {
            try
            {
                ProxyStream zip = new ProxyStream(new MemoryStream(data), efw.Decompress, CompressionMethod.Default, hos.Zlib, false);

                int offset = 0;
                if (extendWZ)
                {
                    // Reserves 22 bytes at the start of the buffer for the header written below;
                    // the inflated data lands after them.
                    offset = 22;
                }
                else if(isEmf)
                {
                    // EMF output gets 512 leading bytes that nothing below writes, so they stay
                    // zero.
                    offset = 512;
                }
                // The buffer holds the reserved prefix plus the expected inflated length; any
                // output beyond unCompressedSizeExpect is not read.
                data = new byte[offset + unCompressedSizeExpect];

                int j;
                int cnt = unCompressedSizeExpect;
                // Reads until the stream yields no bytes or a read reaches the end of the buffer;
                // each short read advances offset and shrinks cnt by the same amount, so cnt
                // always equals the free space left.
                while (true)
                {
                    j = zip.Read(data, offset, cnt);
                    if (j > 0 && (offset + j) < data.Length)
                    {
                        offset = offset + j;
                        cnt -= j;
                    }
                    else
                    {
                        break;
                    }
                }
                if (extendWZ)
                {
                    offset = 22;
                    // Inflated data that already starts with the key is returned without the
                    // 22-byte prefix, so the header is never written twice.
                    if (BitConverter.ToUInt32(data, offset) == 2596720087u)//already add key
                    {
                        byte[] tmpdata = new byte[data.Length - offset];
                        Buffer.BlockCopy(data, offset, tmpdata, 0, tmpdata.Length);
                        data = tmpdata;
                        return data;
                    }
                    // key part
                    Array.Copy(BitConverter.GetBytes(2596720087u), 0, data, 0, 4);

                    //hwmf + bounding rectangle + inch + checksum
                    //initial key
                    int key = 22289;

                    // bounding rectangle part
                    offset = 10;

                    // Width is scaled from 96 DPI to dpiX and rounded half up; for example width
                    // 100 at dpiX 144 gives 100 * 144 / 96 + 0.5 = 150.5, truncated to 150,
                    // written at offset 10.
                    ushort result = (ushort)((width * dpiX / 96f + 0.5));
                    Array.Copy(BitConverter.GetBytes(result), 0, data, offset, 2);
                    // The check value starts from the initial key and is XORed with each 16-bit
                    // field as it is written.
                    ushort tmpkey = (ushort)(key ^ result);

                    // Height is also scaled with dpiX and written at offset 12.
                    result = (ushort)((height * dpiX / 96f + 0.5));
                    Array.Copy(BitConverter.GetBytes(result), 0, data, offset + 2, 2);
                    ushort tempkey = (ushort)(tmpkey ^ result);

                    offset = offset + 4;

                    //inch
                    result = (ushort)dpiX;
                    Array.Copy(BitConverter.GetBytes(result), 0, data, offset, 2);
                    ushort xorKey = (ushort)(tempkey ^ result);

                    //Reserved must be set to 0.
                    offset = offset + 2;
                    // Offsets 16 to 19 are skipped and stay zero, so the check value lands at
                    // offset 20, the last two bytes of the 22-byte prefix.
                    offset = offset + 4;
                    Array.Copy(BitConverter.GetBytes(xorKey), 0, data, offset, 2);
                }
                return data;
            }
            catch
            {
                // Any failure returns null, such as corrupt zlib input, a null data argument or an
                // expected size too small to hold the key check at offset 22.
                return null;
            }
        }

    }
}

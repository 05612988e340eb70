/*
 * Splits a buffer of length-prefixed chunks and passes each one to the stream state's EncodeRows,
 * summing the row counts it returns. Each chunk is a signed 16-bit length followed by that many
 * bytes. A length of zero is passed as a duplicate-row entry with null data; any other length is
 * passed as delta-row data. The loop stops at the end of the buffer or when EncodeRows returns -1.
 */
using System.IO;

internal sealed class RowDecoder : GlobalCounters
   {
      public static int DecodeRows(IStreamState state, byte[] data, int length, BinaryWriterWrapper writer, bool flag)
      {
         int total = 0;
         if (data.Length < 2)
         {
            return 0;
         }
         // The length is clamped to the buffer size. Buffers shorter than two bytes return 0
         // without calling EncodeRows.
         if (length > data.Length)
         {
            length = data.Length;
         }
         BinaryReader binaryReader = new BinaryReader(new MemoryStream(data));
         int offset = 0;
         while (offset < length && offset + 1 < length)
         {
            int count = (int)binaryReader.ReadInt16();
            offset += 2;
            CompressionKind kind = CompressionKind.DELTA_ROW;
            byte[] array = null;
            if (count == 0)
            {
               kind = CompressionKind.DUPLICATE_ROW;
            }
            else
            {
               // A declared length that runs past the end is truncated. Example: at offset 2 with
               // length 10 and count 20, only 8 bytes are read.
               if (offset + count > length)
               {
                  count = length - offset;
               }
               array = binaryReader.ReadBytes(count);
            }
            int rows = state.EncodeRows(array, 0, count, kind, flag);
            if (rows == -1)
            {
               break;
            }
            total += rows;
            offset += count;
         }
         return total;
      }
   }

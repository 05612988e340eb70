/*
 * Rebuilds a table of glyph width rows from a compact form made of a header, a list of two-byte
 * row entries and a bit stream of small corrections. Each output byte for a glyph is a predicted
 * value, the glyph's advance width scaled by the row's first byte over goalWidth, plus a signed
 * delta read from the bit stream.
 */
using System;

internal sealed class RowEncoder
{
   private struct RowEntry
   {
      public byte First;

      public byte Second;
   }

   public static byte[] EncodeRows(ImageData charWidths, byte[] data, ushort glyphCount, ushort goalWidth)
   {
      BigEndianReader reader = new BigEndianReader(data);
      // The leading uint16 and the int32 after the count are skipped; the count sets how many
      // two-byte row entries follow.
      reader.ReadUInt16();
      ushort hmtxCount = reader.ReadUInt16();
      reader.ReadInt32();
      RowEntry[] hmtx = new RowEntry[hmtxCount];
      for (int i = 0; i < hmtxCount; ++i)
      {
         hmtx[i] = new RowEntry
         {
            First = reader.ReadByte(),
            Second = reader.ReadByte()
         };
      }

      BitStream bitReader = new BitStream(data, true);
      bitReader.SetPosition(reader.ReadUInt32());
      // A row holds two entry bytes plus one byte per glyph, rounded up to a multiple of 4; for
      // example, 10 glyphs give 15 & -4 = 12 bytes and 11 glyphs give 16.
      int hmtxEntrySize = glyphCount + 2 + 4 - 1 & -4;
      byte[] ret = new byte[8 + hmtx.Length * hmtxEntrySize];
      int dest = 0;
      // The first 8 input bytes are copied unchanged as the output header.
      for (; dest < 8; ++dest)
      {
         ret[dest] = data[dest];
      }

      foreach (RowEntry bits in hmtx)
      {
         ret[dest] = bits.First;
         ret[dest + 1] = bits.Second;
         dest += 2;
         for (int glyph = 0; glyph < glyphCount; ++glyph)
         {
            // Example: a first byte of 12, an advance of 1000 and a goalWidth of 2048 give
            // ((768000 + 1024) / 2048 + 32) / 64 ≈ 6.37, which truncates to 6, close to 12 × 1000
            // / 2048 ≈ 5.86 rounded.
            int num2 = (int)(((64.0 * bits.First * charWidths.GetAdvanceWidth(glyph) + goalWidth / 2.0) / goalWidth + 32.0) / 64.0);
            int num3 = ReadDelta(bitReader);
            ret[glyph + dest] = (byte)(num2 + num3);
         }

         // Moves past the padding bytes, which stay zero.
         dest += hmtxEntrySize - 2;
      }

      // Checks that the last row ends exactly at the end of the buffer.
      if (dest != ret.Length)
      {
         throw new InvalidOperationException(StringTable2.GetString2(2122161919));
      }

      return ret;
   }

   private static sbyte ReadDelta(BitStream bitReader)
   {
      // Reads the magnitude as the count of 1 bits before the first 0; a nonzero magnitude is
      // followed by one sign bit, where 0 means negative, so the bits 1,1,0,0 give -2.
      sbyte num2 = 0;
      while (bitReader.ReadBit())
      {
         num2++;
      }

      if (num2 != 0 && !bitReader.ReadBit())
      {
         num2 *= -1;
      }

      return num2;
   }
}

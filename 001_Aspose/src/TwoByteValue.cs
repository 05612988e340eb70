/*
 * Encoded block of record type 5 whose payload holds two byte values, read back as 0 to 255.
 */
using System;

internal sealed class TwoByteValue : EncodedBlock
{
   public TwoByteValue(bool isExplicit, bool isConstructed, byte[] data)
      : base((RecordType)5, isExplicit, isConstructed, ValidateData(data))
   {
   }

   public TwoByteValue(bool isExplicit, int first, int second)
      : base((RecordType)5, isExplicit, false, EncodeValues(first, second))
   {
   }

   private static byte[] EncodeValues(int first, int second)
   {
      // Each value keeps only its low 8 bits; for example 300 is stored as 44.
      return new byte[2] { (byte)first, (byte)second };
   }

   private static byte[] ValidateData(byte[] data)
   {
      // Longer arrays are accepted; only the first two bytes are read.
      if (data.Length < 2)
      {
         throw new ArgumentException(StringTable.xjd(-301787048), StringTable.xjd(-301786698));
      }
      return data;
   }

   public int GetFirstValue()
   {
      return GetPayload()[0];
   }

   public int GetSecondValue()
   {
      return GetPayload()[1];
   }
}

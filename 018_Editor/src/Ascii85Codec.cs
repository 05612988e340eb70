/*
 * Decodes Ascii85 text into bytes. Each group of five characters from '!' to 'u' is read as a
 * base-85 number and written by WriteTuple as four big-endian bytes. A 'z' at a group boundary
 * stands for four zero bytes, and a short final group is padded and trimmed.
 */
using System;
using System.IO;
internal static class Ascii85Codec {
  /// <summary>
  /// These are the powers of 85, from 85^4 down to 1, indexed by a digit's position within its
  /// group.
  /// </summary>
  private static readonly uint[] Powers = new uint[] {52200625U, 614125U, 7225U, 85U, 1U};

  public static byte[] DecodeAscii85(string encoded) {
    if (encoded == null) {
      throw new System.Exception();
    }
    
    int count;
    uint tuple;
    System.IO.MemoryStream output = new System.IO.MemoryStream((encoded.Length * 4) / 5);
    try {
      count = 0;
      tuple = 0U;
      foreach (char c in encoded) {
        // 'z' is only special at a group boundary; anywhere else it fails the range check below,
        // because it lies above 'u'.
        if (c == 'z' && count == 0) {
          Ascii85Codec.WriteTuple(output, tuple, 0);
          continue;
        }
        
        if (c < '!' || c > 'u') {
          throw new System.Exception();
        }
        
        // The checked addition throws OverflowException when five digits add up to more than uint
        // can hold.
        tuple = checked (tuple + (uint) unchecked ((long) Ascii85Codec.Powers[count] * (c - 33)));
        count++;
        if (count == 5) {
          Ascii85Codec.WriteTuple(output, tuple, 0);
          count = 0;
          tuple = 0U;
        }
      }
      
      if (count == 1) {
        throw new System.Exception();
      }
      
      // A tail of n characters is padded with digit 84 and yields n-1 bytes. For example, 3
      // characters give padding 2, so WriteTuple writes only the top two bytes.
      if (count > 1) {
        for (int i = count; i < 5; i++) {
          tuple = checked (tuple + 84U * Ascii85Codec.Powers[i]);
        }
        Ascii85Codec.WriteTuple(output, tuple, 5 - count);
      }
      
      return output.ToArray();
    } finally {
      ((System.IDisposable) output).Dispose();
    }
  }

  private static void WriteTuple(System.IO.Stream stream, uint tuple, int padding) {
    stream.WriteByte((byte) (tuple >> 24));
    if (padding == 3) {
      return;
    }
    
    stream.WriteByte((byte) (tuple >> 16));
    if (padding == 2) {
      return;
    }
    
    stream.WriteByte((byte) (tuple >> 8));
    if (padding == 1) {
      return;
    }
    
    stream.WriteByte((byte) tuple);
  }
}

/*
 * Bundles a short value table, an int array and three ints, all stored unchanged by the
 * constructor. Static fields declare shared literal, distance and code-length instances plus
 * static length and code arrays.
 */
#pragma warning disable 1591

internal sealed class DecodeTable2
{
  internal static readonly short[] StaticLengths;
  internal static readonly short[] StaticCodes;
  internal static readonly DecodeTable2 LiteralTable;
  internal static readonly DecodeTable2 DistanceTable;
  internal static readonly DecodeTable2 CodeLengthTable;
  internal short[] Values;
  internal int[] Codes;
  internal int MinLength;
  internal int MaxLength;
  internal int Size;

  internal DecodeTable2(short[] lut, int[] r, int b0, int b1, int delta)
  {
    this.Values = lut;
    this.Codes = r;
    this.MinLength = b0;
    this.MaxLength = b1;
    this.Size = delta;
  }
}

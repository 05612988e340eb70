/*
 * Packs the whitespace next to a formula token into one int: the low byte counts spaces, the next
 * byte counts line breaks, and Combine keeps any bits above 16. ToSize sizes a packed value,
 * ToBinary writes it into a FormulaBinaryBuffer as one or two four-byte records, and ToString or
 * ToChars render it back to text. A value sized while the buffer is still empty sets CombineAttr,
 * so ToBinary writes its first record with 65 instead of 64 and BuildBuffer can reuse that record.
 */
using Aspose.Cells.Internal.Porting;
using System.Text;

namespace Aspose.Cells.FormulaModel
{
  internal abstract class FormulaAttrSpace
  {
    internal static int AttrValue_SingleSpace = 1;

    /// <summary>
    /// BuildValue(3, true) is 768 (three line breaks) and BuildValue(3, false) is 3; counts wrap
    /// modulo 256.
    /// </summary>
    internal static int BuildValue(int count, bool isLinebreak)
    {
      return isLinebreak ? (count & (int) byte.MaxValue) << 8 : count & (int) byte.MaxValue;
    }

    internal static int BuildValue(int countLinebreak, int countSpace)
    {
      return (countLinebreak & (int) byte.MaxValue) << 8 | countSpace & (int) byte.MaxValue;
    }

    /// <summary>
    /// Adds count to one byte only, modulo 256, keeping the other byte and the higher bits;
    /// Combine(0x0205, 3, false) gives 0x0208, and 255 spaces plus 1 gives 0 spaces.
    /// </summary>
    internal static int Combine(int value, int count, bool isLinebreak)
    {
      if (isLinebreak)
        return value & -65281 | (((value >> 8 & (int) byte.MaxValue) + count & (int) byte.MaxValue) << 8);
      return value & -256 | value + count & (int) byte.MaxValue;
    }

    /// <summary>
    /// Zero acts as identity; otherwise each byte count is summed separately modulo 256 and the
    /// higher bits are ORed, so 0x0102 and 0x0301 give 0x0403.
    /// </summary>
    internal static int Combine(int value1, int value2)
    {
      if (value1 == 0)
        return value2;
      if (value2 == 0)
        return value1;
      return value1 & -65536 | value2 & -65536 | ((value1 >> 8 & (int) byte.MaxValue) + (value2 >> 8 & (int) byte.MaxValue) & (int) byte.MaxValue) << 8 | value1 + value2 & (int) byte.MaxValue;
    }

    internal static int ClearSpaces(int value) => value & -256;

    internal static int GetSpaceCount(int value) => value & (int) byte.MaxValue;

    internal static int GetLinebreakCount(int value) => (value & 65280) >> 8;

    /// <summary>
    /// Each nonzero count takes one four-byte record, which matches what ToSize adds.
    /// </summary>
    public static int GetSize(int value)
    {
      if ((value & (int) ushort.MaxValue) == 0)
        return 0;
      return (value & 65280) != 0 && (value & (int) byte.MaxValue) != 0 ? 8 : 4;
    }

    public static void ToSize(int value, FormulaBinaryBuffer buffer)
    {
      if ((value & (int) ushort.MaxValue) == 0)
        return;
      if (buffer.DataSize == 0)
        buffer.CombineAttr = true;
      if ((value & 65280) != 0)
        buffer.DataSize += 4;
      if ((value & (int) byte.MaxValue) == 0)
        return;
      buffer.DataSize += 4;
    }

    public static void ToBinary(int value, FormulaBinaryBuffer buffer, int type)
    {
      if ((value & (int) ushort.MaxValue) == 0)
        return;
      buffer.Buffer[buffer.DataSize++] = (byte) 25;
      // Only the first record written after ToSize flagged a leading value gets 65; clearing the
      // flag makes every later record use 64.
      if (buffer.CombineAttr)
      {
        buffer.Buffer[buffer.DataSize++] = (byte) 65;
        buffer.CombineAttr = false;
      }
      else
        buffer.Buffer[buffer.DataSize++] = (byte) 64;
      if ((value & 65280) != 0)
      {
        // Line breaks are written first and use type + 1; a space count after them needs its own
        // full record.
        buffer.Buffer[buffer.DataSize++] = (byte) (type + 1);
        buffer.Buffer[buffer.DataSize++] = (byte) (value >> 8 & (int) byte.MaxValue);
        if ((value & (int) byte.MaxValue) == 0)
          return;
        buffer.Buffer[buffer.DataSize++] = (byte) 25;
        buffer.Buffer[buffer.DataSize++] = (byte) 64;
        buffer.Buffer[buffer.DataSize++] = (byte) type;
        buffer.Buffer[buffer.DataSize++] = (byte) ((uint) value & (uint) byte.MaxValue);
      }
      else
      {
        if ((value & (int) byte.MaxValue) == 0)
          return;
        buffer.Buffer[buffer.DataSize++] = (byte) type;
        buffer.Buffer[buffer.DataSize++] = (byte) ((uint) value & (uint) byte.MaxValue);
      }
    }

    public static void ToString(int value, StringBuilder sb)
    {
      if ((value & 65280) != 0)
        sb.Append('\n', value >> 8 & (int) byte.MaxValue);
      if ((value & (int) byte.MaxValue) == 0)
        return;
      sb.Append(' ', value & (int) byte.MaxValue);
    }

    /// <summary>
    /// Writes line breaks and then spaces from fromIndex and returns the index after the last char;
    /// 0x0203 written from index 5 puts newlines at 5-6 and spaces at 7-9, then returns 10.
    /// </summary>
    public static int ToChars(int value, char[] buffer, int fromIndex)
    {
      int length = fromIndex;
      if ((value & 65280) != 0)
      {
        int num = length + (value >> 8 & (int) byte.MaxValue);
        PalArrayUtil.Fill(buffer, fromIndex, num, '\n');
        length = num;
      }
      if ((value & (int) byte.MaxValue) != 0)
      {
        PalArrayUtil.Fill(buffer, length, length + (value & (int) byte.MaxValue), ' ');
        length += value & (int) byte.MaxValue;
      }
      return length;
    }
  }
}

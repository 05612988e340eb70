/*
 * Static integer and array helpers: alignment, rounding, clamping, filling, swapping and block
 * exchange.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class NumberUtils
  {
    /// <summary>
    /// Needs align to be a power of two for the mask to work. Example: AlignUp(13, 8) = (13 + 7)
    /// &amp; ~7 = 16.
    /// </summary>
    public static int AlignUp(int x, int align)
    {
      return (x + align - 1) & ~(align - 1);
    }

    /// <summary>
    /// Returns the floor of log2 by counting right shifts. Example: 10 becomes 5, 2, 1 and then 0,
    /// which is four shifts, so the result is 3. Throws for zero or negative input.
    /// </summary>
    public static int Log2(int n)
    {
      if (n <= 0)
        throw new ArgumentException(n.ToString() + StringTable5.Lookup(-844906656));
      int num = n;
      int position = -1;
      while (num > 0)
      {
        num >>= 1;
        ++position;
      }
      return position;
    }

    public static byte ToByte(double n)
    {
      // Clamps before casting, so 300 gives 255, -5 gives 0 and 12.7 gives 12, since the int cast
      // truncates.
      return (byte) NumberUtils.ClampToInt(n, 0, (int) byte.MaxValue);
    }

    public static int ClampToInt(double n, int minValue, int maxValue)
    {
      if (n < (double) minValue)
        return minValue;
      if (n > (double) maxValue)
        return maxValue;
      return (int) n;
    }

    public static double ClampToDouble(double n, double minValue, double maxValue)
    {
      if (n < minValue)
        return minValue;
      if (n > maxValue)
        return maxValue;
      return n;
    }

    public static int DivideCeil(int x, int div)
    {
      // Rounds up for positive values, e.g. (10 + 4 - 1) / 4 = 3.
      return (x + div - 1) / div;
    }

    public static void Fill<T>(IList<T> array, T value, bool forceAllocate, int offset, int length)
    {
      // A length of -1 fills to the end; otherwise the range is offset to offset + length. With
      // forceAllocate set, value is ignored and each slot gets a new instance.
      for (int index = length == -1 ? array.Count : length + offset; offset < index; ++offset)
        array[offset] = forceAllocate ? Activator.CreateInstance<T>() : value;
    }

    public static void Fill<T>(T[] array, T value, bool forceAllocate, int offset, int length)
    {
      for (int index = length == -1 ? array.Length : length + offset; offset < index; ++offset)
        array[offset] = forceAllocate ? Activator.CreateInstance<T>() : value;
    }

    public static void Fill<T>(T[] array, T value)
    {
      NumberUtils.Fill<T>(array, value, false, 0, -1);
    }

    public static void Fill<T>(T[] array, T value, bool forceAllocate)
    {
      NumberUtils.Fill<T>(array, value, forceAllocate, 0, -1);
    }

    public static void Fill<T>(T[] array, T value, bool forceAllocate, int offset)
    {
      NumberUtils.Fill<T>(array, value, forceAllocate, offset, -1);
    }

    /// <summary>
    /// Returns the larger of the two, so min acts as a lower bound on value.
    /// </summary>
    public static int Min(int value, int min)
    {
      if (min > value)
        return min;
      return value;
    }

    /// <summary>
    /// Returns the smaller of the two, so max acts as an upper bound on value.
    /// </summary>
    public static int Max(int value, int max)
    {
      if (max > value)
        return value;
      return max;
    }

    public static T[] CloneArray<T>(T[] from)
    {
      // Array.Copy copies references for reference types, so elements are shared, not cloned.
      T[] destinationArray = new T[from.Length];
      Array.Copy((Array) from, (Array) destinationArray, from.Length);
      return destinationArray;
    }

    public static double RoundToSixDigits(double v)
    {
      // Math.Round without a mode rounds midpoints to even.
      return Math.Round(v, 6);
    }

    public static void Swap(ref byte a, ref byte b)
    {
      byte num = b;
      b = a;
      a = num;
    }

    public static void Swap(ref int a, ref int b)
    {
      int num = b;
      b = a;
      a = num;
    }

    public static void CopyBlock(byte[] array, IBinaryBuffer byfSource, int sourceOffset, int targetOffset, int length)
    {
      // A length of -1 uses the whole array length. The buffer region is saved first, so it can be
      // written into the array after the array's bytes have been copied over it.
      int num = length != -1 ? length : array.Length;
      byte[] saved = new byte[num];
      BufferArray.evqj(byfSource, (long) targetOffset, saved, 0L, (long) num);
      BufferArray.evqj(array, (long) sourceOffset, byfSource, (long) targetOffset, (long) num);
      Array.Copy((Array) saved, 0, (Array) array, sourceOffset, num);
    }

    public static void Swap(ref dsf a, ref dsf b)
    {
      dsf num = b;
      b = a;
      a = num;
    }
  }

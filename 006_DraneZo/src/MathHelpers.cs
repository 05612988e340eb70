using System;
using System.Collections.Generic;

/// <summary>
/// Pure arithmetic helpers. None of them check for overflow, so inputs near int.MaxValue can wrap.
/// </summary>
static class MathHelpers
{
    public static int AlignUp(int numberToPad, int paddingValue)
    {
        // paddingValue must be a power of two for the mask to work. For example, AlignUp(13, 8) =
        // (13 + 7) & ~7 = 16, and AlignUp(16, 8) stays 16.
        int result = (numberToPad + paddingValue - 1) &
            ~(paddingValue - 1);
        return result;
    }


    /// <summary>
    /// Returns the floor of the base-2 log, found by counting shifts. Log2(16) = 4, Log2(17) = 4
    /// and Log2(1) = 0.
    /// </summary>
    public static int Log2(int number)
    {
        // Note: We expect the number to be always a valid blocksize, which means more than 0;
        if (number <= 0)
            throw new ArgumentException(number + StringDecoder2.GetString(1580360979));

        // Calculate the log of the number
        int i = number;
        // Starting at -1 makes the first shift of a value of 1 give 0.
        int result = -1;
        while (i > 0)
        {
            i >>= 1;
            result++;
        }
        return result;
    }


    public static byte ClampToByte(double v)
    {
        // The clamp keeps the cast to byte from wrapping, so 300.7 gives 255 and -4 gives 0.
        byte result = (byte)ClampToInt(v, 0, 255);
        return result;
    }


    public static int ClampToInt(double v, int min, int max)
    {
        double oc_temp_34D;
        if (v < min)
            oc_temp_34D = min;
        else if (v > max)
            oc_temp_34D = max;
        else
            oc_temp_34D = v;
        // The cast truncates toward zero after clamping, so 2.9 gives 2 and -0.5 gives 0.
        int result = (int)oc_temp_34D;
        return result;
    }

    public static double ClampToDouble(double v, double min, double max)
    {
        if (v < min)
            return min;
        else if (v > max)
            return max;
        else
            return v;
    }


    /// <summary>
    /// Divides the provided number by the provided multiple, rounding up. For example: DivideCeil(15, 16) = 1
    /// and DivideCeil(17, 16) = 2
    /// </summary>
    /// <param name="number"></param>
    /// <param name="multiple"></param>
    /// <returns></returns>
    public static int DivideCeil(int number, int multiple)
    {
        // This only gives the ceiling for a non-negative number and a positive multiple. A
        // multiple of zero throws DivideByZeroException.
        int result = (number + multiple -
            1) / multiple;
        return result;
    }


    /// <summary>
    /// Returns the greater of two values.
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static int Min(int a, int b)
    {
        if (b > a)
            return b;
        int result = a;
        return result;
    }

    /// <summary>
    /// Returns the lesser of two values.
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static int Max(int a, int b)
    {
        if (b > a)
            return a;
        int result = b;
        return result;
    }


    public static T[] CloneArray<T>(T[] array)
    {
        T[] result = new T[array.Length];
        System.Array.Copy(array, result, array.Length);
        return result;
    }


    /// <summary>
    /// Method provides mathematical rounding of the number up to 6 decimal places
    /// </summary>
    /// <param name="number"></param>
    /// <returns></returns>
    public static double RoundSix(double number)
    {
        double result = Math.Round(number, 6);
        return result;
    }

    /// <summary>
    /// Swaps items
    /// </summary>
    public static void Swap(ref byte w1, ref byte w2)
    {
        byte c0 = w2;
        w2 = w1;
        w1 = c0;
    }

    /// <summary>
    /// Swaps items
    /// </summary>
    public static void Swap(ref int w1, ref int w2)
    {
        int c0 = w2;
        w2 = w1;
        w1 = c0;
    }

    public static void SwapRanges(byte[] data, IBinaryBuffer streamData, int bufferIndex, int sectionIndex, int sectionCount)
    {
        // A sectionCount of -1 means the whole data array is swapped, starting at bufferIndex.
        int num = ((sectionCount != -1) ? (sectionCount) : (data.Length));
        byte[] array = new byte[num];
        // The stream bytes go into a temporary array first, because the next copy overwrites them.
        MemoryBuffer.CopyBlock(streamData, (long)sectionIndex, array, 0L, (long)num);
        MemoryBuffer.CopyBlock(data, (long)bufferIndex, streamData, (long)sectionIndex, (long)num);
        System.Array.Copy(array, 0, data, bufferIndex, num);
    }

    /// <summary>
    /// Swaps items
    /// </summary>
    public static void Swap(ref MotionVector w1, ref MotionVector w2)
    {
        MotionVector oc_dest64 = w2;
        w2 = w1;
        w1 = oc_dest64;
    }
    #region Array Utility Functions

    /// <summary>
    /// This method sets the value in the collection from start to end, or a new default
    /// instance when useDefault is set
    /// </summary>
    /// <param name="collection"></param>
    /// <param name="value"></param>
    /// <param name="useDefault"></param>
    /// <param name="startIndex">Start value from which the value need to be inserted.</param>
    /// <param name="endIndex">Number of items to set, or -1 for the rest of the collection</param>
    public static void FillList<T>(IList<T> collection, T value, bool useDefault, int startIndex, int endIndex)
    {
        // Determine the end value to which the value need to be set
        int endValue = ((endIndex == -1) ? (collection.Count) : (endIndex + startIndex));

        // Iterate through the collection from specified index to the specified end value and set the value
        for (int i = startIndex; i < endValue; i++)
        {
            // Check whether want to use default value
            if (useDefault)
            {
                // Create an instance of the type parameter
                // Assign to the item in the list
                collection[i] = System.Activator.CreateInstance<T>();
            }
            else
            {
                // Set the value provided in the collection of items
                collection[i] = value;
            }
        }
    }


    /// <summary>
    /// This method sets the value in the array from start to end, or a new default
    /// instance when useDefault is set
    /// </summary>
    /// <param name="collection"></param>
    /// <param name="value"></param>
    /// <param name="useDefault"></param>
    /// <param name="startIndex">Start value from which the value need to be inserted.</param>
    /// <param name="endIndex">Number of items to set, or -1 for the rest of the array</param>
    public static void Fill<T_c>(T_c[] collection, T_c value, bool useDefault, int startIndex, int endIndex)
    {
        // Determine the end value to which the value need to be set
        int endValue = ((endIndex == -1) ? (collection.Length) : (endIndex + startIndex));

        // Iterate through the collection from specified index to the specified end value and set the value
        for (int i = startIndex; i < endValue; i++)
        {
            // Check whether want to use default value
            if (useDefault)
            {
                // Assign to the item in the list
                collection[i] = System.Activator.CreateInstance<T_c>();
            }
            else
            {
                // Set the value provided in the collection of items
                collection[i] = value;
            }
        }
    }


    /// <summary>
    /// A count of -1 fills from startIndex to the end of the array.
    /// </summary>
    public static void Fill<T_c>(T_c[] collection, T_c value, bool useDefault, int startIndex)
    {
        Fill<T_c>(collection, value, useDefault, startIndex, -1);
    }


    public static void Fill<T_c>(T_c[] collection, T_c value, bool useDefault)
    {
        Fill<T_c>(collection, value, useDefault, 0, -1);
    }


    public static void Fill<T_c>(T_c[] collection, T_c value)
    {
        Fill<T_c>(collection, value, false, 0, -1);
    }

    #endregion
}

/// <summary>
/// Converts between byte, sbyte and string data element by element, renders an int or a byte as
/// fixed-width binary text, computes a Euclidean distance and reads two font metrics. Every method
/// is static and keeps no state, and each array conversion returns a new array the same length as
/// its input.
/// </summary>
internal sealed class BitUtilities
{
    [System.CLSCompliant(false)]
    public static byte[] SBytesToBytes(sbyte[] array)
    {
        var byteArray = new byte[array.Length];
        for (var index = 0; index < array.Length; index++)
        {
            // The cast keeps the bit pattern rather than clamping, so sbyte -1 becomes byte 255
            // and -128 becomes 128.
            byteArray[index] = (byte)array[index];

        }
        return byteArray;
    }

    [System.CLSCompliant(false)]
    public static sbyte[] BytesToSBytes(byte[] array)
    {
        var sbyteArray = new sbyte[array.Length];
        for (var index = 0; index < array.Length; index++)
        {
            // The reverse cast maps 128 through 255 back to -128 through -1.
            sbyteArray[index] = (sbyte)array[index];

        }
        return sbyteArray;
    }

    public static byte[] StringToBytes(string aString)
    {
        var array = new byte[aString.Length];
        for (var index = 0; index < aString.Length; index++)
        {
            // Each UTF-16 char keeps only its low 8 bits, so char 0x20AC becomes byte 0xAC.
            array[index] = (byte)aString[index];

        }
        return array;
    }

    public static float GetWidth(TextFont aCoordinate)
    {
        return aCoordinate.GetAscent();
    }

    public static float GetHeight(TextFont aCoordinate)
    {
        return aCoordinate.GetDescent();
    }

    public static double Hypotenuse(float deltaX, float deltaY)
    {
        // deltaX 3 and deltaY 4 give sqrt(9 + 16) = 5.
        return System.Math.Sqrt(System.Math.Pow(deltaX, 2) + System.Math.Pow(deltaY, 2));
    }

    public static string ToBinaryString(int value)
    {
        // BitArray enumerates from the least significant bit of the first byte, and GetBytes
        // follows the machine's byte order; reversing the 32 chars puts the most significant bit
        // first on a little-endian machine, so 5 becomes twenty-nine '0' characters followed by
        // "101".
        var intArray = new System.Collections.BitArray(System.BitConverter.GetBytes(value));
        var intEnumerator = (System.Collections.IEnumerator)intArray.GetEnumerator();
        var charArray = new char[32];
        var index = 0;
        while (intEnumerator.MoveNext())
        {
            charArray[index] = ((bool)intEnumerator.Current == false) ? '0' : '1';
            index += 1;
        }
        System.Array.Reverse(charArray);
        return new string(charArray);
    }

    public static string ByteToBinaryString(byte value)
    {
        // Same scheme with a single byte, so 5 yields "00000101" after the reversal.
        var intArray = new System.Collections.BitArray(new byte[]
        {
            value
        });
        var intEnumerator = (System.Collections.IEnumerator)intArray.GetEnumerator();
        var charArray = new char[8];
        var index = 0;
        while (intEnumerator.MoveNext())
        {
            charArray[index] = ((bool)intEnumerator.Current == false) ? '0' : '1';
            index += 1;
        }
        System.Array.Reverse(charArray);
        return new string(charArray);
    }
}

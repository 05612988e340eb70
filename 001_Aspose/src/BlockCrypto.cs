/*
 * Combines byte arrays one byte at a time. It either merges target and source under a mask derived
 * from a condition, or XORs two arrays into a destination or into the target itself. Each
 * operation has a variant with explicit start offsets. No method checks lengths, so every array
 * must hold at least offset plus length bytes, or the runtime throws IndexOutOfRangeException.
 */
using System.Runtime.CompilerServices;

internal static class BlockCrypto
{
    /// <summary>
    /// Bits set in the mask from BinaryArrayEncoder.avrm keep the target's bit, and cleared bits
    /// take the source's bit. The same loop runs whatever the condition is, with no branch on it.
    /// </summary>
    public static void MaskedMerge(int length, int condition, byte[] source, byte[] target)
    {
        uint mask = BinaryArrayEncoder.avrm((uint)condition);
        uint inverse = ~mask;
        for (int index = 0; index < length; ++index)
        {
            uint sourceValue = source[index];
            uint targetValue = target[index];
            // Casting to byte keeps only the low 8 bits of the mask for every byte.
            target[index] = (byte)((targetValue & mask) | (sourceValue & inverse));
        }
    }

    public static void MaskedMergeAt(int length, int condition, byte[] source, int sourceOffset, byte[] target, int targetOffset)
    {
        // Same rule as MaskedMerge, with source and target read from their own offsets.
        uint mask = BinaryArrayEncoder.avrm((uint)condition);
        uint inverse = ~mask;
        for (int index = 0; index < length; ++index)
        {
            uint sourceValue = source[sourceOffset + index];
            uint targetValue = target[targetOffset + index];
            target[targetOffset + index] = (byte)((targetValue & mask) | (sourceValue & inverse));
        }
    }

    /// <summary>
    /// 将等长度的2个数组中逻辑异或运算后获得的值存储到C数组指定位置(从0开始)
    /// </summary>
    /// <param name="length">字节数组长度</param>
    /// <param name="first">数组1</param>
    /// <param name="second">数组2</param>
    /// <param name="destination">存储异或值的数组</param>
    public static void XorInto(int length, byte[] first, byte[] second, byte[] destination)
    {
        // The destination may be first or second itself, because each index is read before it is
        // written.
        for (int index = 0; index < length; ++index)
        {
            destination[index] = (byte)(first[index] ^ second[index]);
        }
    }

    /// <summary>
    /// 将等长度的2个数组中逻辑异或运算后获得的值存储到C数组指定位置
    /// </summary>
    /// <param name="length">异或值个数</param>
    /// <param name="first">数组1</param>
    /// <param name="firstOffset">数组1开始位置</param>
    /// <param name="second">数组2</param>
    /// <param name="secondOffset">数组2开始位置</param>
    /// <param name="destination">存储异或值的数组</param>
    /// <param name="destinationOffset">存储异或值开始位置</param>
    public static void XorIntoAt(int length, byte[] first, int firstOffset, byte[] second, int secondOffset, byte[] destination, int destinationOffset)
    {
        for (int index = 0; index < length; ++index)
        {
            destination[destinationOffset + index] = (byte)(first[firstOffset + index] ^ second[secondOffset + index]);
        }
    }

    /// <summary>
    /// 等长度2个数组中对应位置的值进行异或运算后获得值存储到相应的数组中：数组B = 数组1 ^ 数组B;
    /// </summary>
    /// <param name="length">异或次数</param>
    /// <param name="source">数组1</param>
    /// <param name="target">数组2</param>
    public static void XorInPlace(int length, byte[] source, byte[] target)
    {
        // A length of zero leaves target unchanged.
        for (int index = 0; index < length; ++index)
        {
            target[index] ^= source[index];
        }
    }

    /// <summary>
    /// 等长度2个数组中对应位置的值进行异或运算后获得值存储到相应的数组对应位置中：数组B = 数组1 ^ 数组B;
    /// </summary>
    /// <param name="length">异或次数</param>
    /// <param name="source">数组1</param>
    /// <param name="sourceOffset">数组1的初始位置</param>
    /// <param name="target">数组2</param>
    /// <param name="targetOffset">数组2的初始位置</param>
    public static void XorInPlaceAt(int length, byte[] source, int sourceOffset, byte[] target, int targetOffset)
    {
        for (int index = 0; index < length; ++index)
        {
            target[targetOffset + index] ^= source[sourceOffset + index];
        }
    }

}

/*
 * Pads byte arrays to a multiple of 8 using bytes equal to the pad length, and checks and strips
 * that padding.
 */
using System;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

using Aspose.Cells;

internal sealed class Pkcs7Padding
{
    private Pkcs7Padding()
    {
    }
    
    public static byte[] Pad(byte[] data)
    {
        return Pkcs7Padding.Pad(data, true);
    }
    
    public static byte[] Pad(byte[] data, bool useMinimum)
    {
        int length = data.Length;
        // Always adds 1 to 8 bytes: length 13 rounds to 16 with three bytes of 3, and 16 rounds to
        // 24 with eight bytes of 8. With useMinimum, 13 instead becomes 40 with 27 pad bytes.
        int paddedLength = ((length >> 3) + 1) << 3;
        if (useMinimum)
        {
            paddedLength = Math.Max(40, paddedLength);
        }
        byte padValue = (byte)(paddedLength - length);
        byte[] result = new byte[paddedLength];
        Array.Copy(data, 0, result, 0, length);
        for (int index = length; index < paddedLength; index++)
        {
            result[index] = padValue;
        }
        return result;
    }
    
    public static byte[] Unpad(byte[] data)
    {
        int length = data.Length;
        byte padValue = data[length - 1];
        int dataLength = length - padValue;
        int lastDataIndex = dataLength - 1;
        int error = 0;
        for (int index = 0; index < length; index++)
        {
            // mask is -1 for indices past the last data byte and 0 otherwise, so every byte is
            // visited and only padding bytes unequal to the pad value set error.
            int mask = (lastDataIndex - index) >> 31;
            error |= (padValue ^ data[index]) & mask;
        }
        // Also rejects a length that is not a multiple of 8.
        error |= length & 7;
        // This is negative, and so sets error, when the pad value is zero.
        error |= (padValue - 1) >> 31;
        // Also rejects input shorter than 40 bytes.
        error |= (40 - length) >> 31;
        if (error != 0)
        {
            throw new ComputeException(StringTable.Get(-301778973));
        }
        byte[] result = new byte[dataLength];
        Array.Copy(data, 0, result, 0, dataLength);
        return result;
    }
}

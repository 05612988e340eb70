/*
 * Swaps the first and third byte of each 3-byte pixel from rawdata into tempRawdata, either for
 * every pixel or only for pixels whose mapped source column has its bit set in localdata. Each
 * converted pixel that is not pure white (all three bytes 255) adds one to Offset.
 */
using System;

internal sealed class BgrToRgbConverter : BitmapBuffer
{
    public override void Process(byte[] rawdata, byte[] tempRawdata, byte[] localdata)
    {
        if (UseSourceRows && Source != null)
        {
            for (int count = 0; count < __n82ebfe51149e986c07e88cc6(); count++)
            {
                int count2 = count * 3;
                int num1;
                if (Zoom == 1d)
                {
                    num1 = count;
                }
                else
                {
                    // Truncates count * Zoom and clamps it to the last source column: with Zoom
                    // 2.5 and SourceWidth 8, column 3 maps to 7 (from 7.5) and column 4 maps to 7
                    // after clamping (from 10).
                    num1 = System.Math.Min((int)(count * Zoom), SourceWidth - 1);
                }
                // A pixel whose bit is clear is skipped, and its bytes in tempRawdata stay as they
                // were.
                if (BitmapBuffer.TestBit(num1, localdata))
                {
                    SetDecodedValue(count2, rawdata, tempRawdata);
                }
            }
        }
        else
        {
            for (int i = 0; i < __n82ebfe51149e986c07e88cc6(); i++)
            {
                int num2 = i * 3;
                SetDecodedValue(num2, rawdata, tempRawdata);
            }
        }
    }

    private void SetDecodedValue(int offset, byte[] originalArray, byte[] tempArray)
    {
        byte b1 = originalArray[offset + 2];
        byte b2 = originalArray[offset + 1];
        byte b3 = originalArray[offset];
        if (b1 != byte.MaxValue || b2 != byte.MaxValue || b3 != byte.MaxValue)
            Offset++;
        tempArray[offset + 2] = b3;
        tempArray[offset + 1] = b2;
        tempArray[offset] = b1;
    }
}

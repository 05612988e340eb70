/*
 * Builds a two-byte record tagged 0x0099 that holds a scaled, rounded width; a zero or negative
 * width leaves both bytes zero.
 */
using System;

internal sealed class ColumnRangeRecord3 : TaggedBlock
{
    internal ColumnRangeRecord3(double width, int colWidthExtraChars)
    {
        this.SetTag((short)0x0099);
        this.SetSize((short) 2);
        this.Data = new byte[2];
        if (0 >= width)
            return;
        // Example: width 0.5 with no extra gives floor(128.5) = 128. Above 1, the extra is added
        // once rather than scaled.
        if (width <= 1)
        {
            Array.Copy(System.BitConverter.GetBytes((ushort)System.Math.Floor(width * (256 + colWidthExtraChars) + 0.5)), this.Data, 2);
            return;
        }
        Array.Copy(System.BitConverter.GetBytes((ushort)System.Math.Floor(width * 256 + colWidthExtraChars + 0.5)), this.Data, 2);
    }
}

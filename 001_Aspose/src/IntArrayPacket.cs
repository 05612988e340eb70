/*
 * Packs a list of integers into a record payload: a 4-byte count, then each value as 4 bytes in
 * the machine's native byte order.
 */
using System;

internal sealed class IntArrayPacket : RecordBase
{
    internal IntArrayPacket(int AClipMode, int[] XYList)
    {
        syh = AClipMode;

        // For three values the buffer is 4 + 3 * 4 = 16 bytes.
        syg = new byte[4 + XYList.Length * 4];

        int iStartIndex = 0;

        Array.Copy(BitConverter.GetBytes(XYList.Length), 0, syg, iStartIndex, 4);

        iStartIndex += 4;

        for (int i = 0; i < XYList.Length; i++)

        {

            Array.Copy(BitConverter.GetBytes(XYList[i]), 0, syg, iStartIndex, 4);

            iStartIndex += 4;

        }
    }
}

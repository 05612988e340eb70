/*
 * Builds a fixed 10-byte tagged block and fills it with five 2-byte fields taken from a
 * ChartLabelLayout.
 */
using System;

internal sealed class FileHeaderWriter : TaggedBlock
{
    internal FileHeaderWriter()
    {
        SetTag((short)4192);
        SetSize((short)10);
        Data = new byte[10];
    }

    internal void WriteHeader(ChartLabelLayout dataViewField)
    {
        // Copies the first two bytes that BitConverter gives for each value; FontIndex is cast to
        // ushort first.
        Array.Copy(BitConverter.GetBytes(dataViewField.WidthTwips), 0, Data, 0, 2);
        Array.Copy(BitConverter.GetBytes(dataViewField.HeightTwips), 0, Data, 2, 2);
        Array.Copy(BitConverter.GetBytes(dataViewField.Spacing), 0, Data, 4, 2);
        Array.Copy(BitConverter.GetBytes(dataViewField.Scale), 0, Data, 6, 2);
        Array.Copy(BitConverter.GetBytes((ushort)dataViewField.FontIndex), 0, Data, 8, 2);
    }
}

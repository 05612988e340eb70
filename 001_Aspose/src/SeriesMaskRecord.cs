/*
 * Builds record 4199 for a chart group: a two-byte point count of the matching series, then a
 * bitmap with one bit per point, set for each point index in the group's bnco() array.
 */
using System;

internal sealed class SeriesMaskRecord : TaggedBlock
{
    internal SeriesMaskRecord(SeriesGroup3 chart)
    {
        SetTag(4199);
        Aspose.Cells.Charts.Series series = null;
        foreach (Aspose.Cells.Charts.Series ser in chart.bnbh().bwhn().NSeries)
        {
            if (ser.ccng() == chart)
            {
                series = ser;
                break;
            }
        }
        int length = series.Points.Count;
        int totalLength = (int)Math.Ceiling(length / 8.0);
        SetSize((short)(6 + totalLength));
        Data = new byte[GetSize()];
        //copy the lenth

        Array.Copy(BitConverter.GetBytes((ushort)length), 0, Data, 0, 2);
        int pos = 8;
        int index = chart.bnco().Length - 1;
        // Fills bitmap bytes from the last one back; point p maps to bit length-p-1, so with 10
        // points point 9 sets bit 0 of Data[3] and point 0 sets bit 1 of Data[2].
        for (int i = 2 + totalLength - 1; i > 1; i--)
        {

            System.Collections.ArrayList valuesList = new System.Collections.ArrayList();
            // Walks bnco() from its end and stops at the first index outside this byte, so it
            // expects indices in ascending order.
            for (; index >= 0; index--)
            {
                int temp = chart.bnco()[index];

                int tempIndex = length - temp - 1;

                if (tempIndex >= pos) break;

                int value = (int)Math.Pow(2, tempIndex % 8);

                valuesList.Add(value);

            }
            int val = 0;
            for (int j = 0; j < valuesList.Count; j++)
            {
                val = val | (int)valuesList[j];
            }
            Array.Copy(BitConverter.GetBytes((ushort)val), 0, Data, i, 1);
            pos += 8;
        }
    }
}

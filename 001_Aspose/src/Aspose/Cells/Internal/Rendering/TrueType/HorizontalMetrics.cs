using System;


namespace Aspose.Cells.Internal.Rendering.TrueType
{
    /// <summary>
    ///<para> Horizontal Metrics (htmx) </para>
    ///<para> This table contains information on the widths and left side bearings for all glyphs in a font. </para>
    //    Name                   | Type                 | Description 
    //    -----------------------+----------------------+--------------------------------------------------
    //    hMetricCount           | 2 bytes              | The number of longHorMetric records in the table.
    //    longHorMetric          | 4 bytes              | hMetricCount longHorMetric records.
    //    leftSideBearings       | 2 bytes              | An array of left side bearings.

    /// </summary>
    internal class HorizontalMetrics
    {
        internal readonly HorizontalMetric[] WidthPairs;
        internal readonly short[] LeftSideBearings;

        internal HorizontalMetrics(BigEndianBinaryReader reader, 
            int hMetricCount, int glyphCount)
        {
            // make hMetric Vector

            WidthPairs = new HorizontalMetric[hMetricCount];
            for (int i = 0; i < WidthPairs.Length; i++)
            {
                ushort aw = reader.ReadUInt16();
                short lsb = reader.ReadInt16();
                WidthPairs[i] = new HorizontalMetric(aw, lsb);
            }
            // Make Left Side bearings vector.
            int count = glyphCount - hMetricCount;
            LeftSideBearings = new short[count];
            for (int i = 0; i < LeftSideBearings.Length; i++)
            {
                LeftSideBearings[i] = reader.ReadInt16();
            }
        }

        internal HorizontalMetric GetHMetric(int glyphIndex)
        {
            if (glyphIndex < WidthPairs.Length)
                return WidthPairs[glyphIndex];
            HorizontalMetric last = WidthPairs[WidthPairs.Length - 1];
            if (glyphIndex - WidthPairs.Length < LeftSideBearings.Length)
            {
                short lsb = LeftSideBearings[glyphIndex - WidthPairs.Length];
                return new HorizontalMetric(last.AdvanceWidth, lsb);
            }
            else
                return new HorizontalMetric( last.AdvanceWidth, 0);
        }
    }
}

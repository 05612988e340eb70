/*
 * Works out the spread of one column of measurements: a cached nonzero value is returned as is,
 * otherwise a MeasureTable is built from the source and the column's values are scanned for their
 * lowest and highest. Both methods follow the same steps and differ only in the cache getter and
 * the column letter they look up.
 */
using System.Collections.Generic;

internal sealed class RangeMeasurer
{
    public static int MeasureXRange(MeasureSource source)
    {
        int cached = source.GetCachedXRange();
        // Zero means nothing is cached, so a real range of zero is recomputed on every call, and a
        // computed result is not stored back.
        if (cached != 0)
        {
            return cached;
        }

        MeasureTable table = new MeasureTable(source, false);
        int column = table.IndexOf('X');
        IEnumerator<Measurement> values = table.GetEntries()[column].GetMeasurements().GetEnumerator();
        if (!values.MoveNext())
        {
            // A column with no measurements has range 0.
            return 0;
        }

        int lowest = values.Current.GetValue();
        int highest = values.Current.GetValue();
        while (values.MoveNext())
        {
            int value = values.Current.GetValue();
            if (value > highest)
            {
                highest = value;
            }
            if (value < lowest)
            {
                lowest = value;
            }
        }

        // Integer division truncates toward zero: values 3, 47 and 20 give (47 - 3) / 10 = 4.
        return (highest - lowest) / 10;
    }

    public static int MeasureYRange(MeasureSource source)
    {
        int cached = source.GetCachedYRange();
        if (cached != 0)
        {
            return cached;
        }

        MeasureTable table = new MeasureTable(source, false);
        int column = table.IndexOf('x');
        IEnumerator<Measurement> values = table.GetEntries()[column].GetMeasurements().GetEnumerator();
        if (!values.MoveNext())
        {
            // An empty column gives 0, as in the X method.
            return 0;
        }

        int lowest = values.Current.GetValue();
        int highest = values.Current.GetValue();
        while (values.MoveNext())
        {
            int value = values.Current.GetValue();
            if (value > highest)
            {
                highest = value;
            }
            if (value < lowest)
            {
                lowest = value;
            }
        }

        return (highest - lowest) / 10;
    }
}

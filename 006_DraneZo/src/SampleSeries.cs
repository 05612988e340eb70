/*
 * Builds a SampleSeries from a reader: a count, a duration, then float samples read until the
 * reader reports its end.
 */
using System.Collections.Generic;

internal sealed class SampleSeries : NameBase3
{
    private int sampleCount;

    private double duration;

    private float[] samples;

    public double GetDuration()
    {
        return duration;
    }

    public int GetSampleCount()
    {
        return sampleCount;
    }

    public float[] GetSamples()
    {
        return samples;
    }

    public static SampleSeries ReadSeries(BinaryDataReader2 reader)
    {
        SampleSeries series = new SampleSeries();
        // The count comes from the reader's metrics table, not from the loop, so it need not equal
        // samples.Length.
        series.sampleCount = reader.ReadMetricsTable().bnfl();
        series.duration = reader.ReadSubset(0).gtsi();
        var list = new List<float>();
        while (!reader.IsAtEnd())
        {
            list.Add((float)reader.ReadHeadTable().cpmm());
        }
        series.samples = list.ToArray();
        return series;
    }
}

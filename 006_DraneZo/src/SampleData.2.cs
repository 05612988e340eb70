/// <summary>
/// Holds a count, a weight and a float array read by Deserialize. Deserialize takes count from
/// gozl().gwuh() and weight from gozp(default(SampleKind)).fbqu(), then casts each gozk().enez()
/// result to float until reader.goyn() reports true.
/// </summary>
internal sealed class SampleData : MeasurementBase
{
    private int count;
    private double weight;
    private float[] values;

    public double GetWeight()
    {
        return this.weight;
    }

    public int GetCount()
    {
        return this.count;
    }

    public float[] GetValues()
    {
        return this.values;
    }

    public static SampleData Deserialize(BinaryReader reader)
    {
        var result = new SampleData();
        result.count = reader.gozl().gwuh();
        result.weight = reader.gozp(default(SampleKind)).fbqu();
        var items = new System.Collections.Generic.List<float>();
        while (!reader.goyn())
        {
            items.Add((float)reader.gozk().enez());
        }

        result.values = items.ToArray();
        return result;
    }
}

/// <summary>
/// Holds exactly six integers and writes them as a keyword followed by each number with a
/// separator. The array is copied on the way in and on the way out, so outside code can't change
/// the stored values.
/// </summary>
internal sealed class IntArrayPayload : MarkedItem
{
    private readonly int[] values;

    public IntArrayPayload(int[] a) : base(0, NodeKind10.IntArray)
    {
        // A null array or any length other than six is rejected before anything is stored.
        bool invalid = a == null || !(a.Length == 6);
        if (invalid)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1579582322), StringDecoder2.GetString(1579582244));
        }

        values = (int[])a.Clone();
    }

    internal override void Write(OutputWriter a)
    {
        a.WriteKeyword(StringDecoder2.GetString(1579582265));
        foreach (int d in values)
        {
            a.Write(StringDecoder2.GetString(1580706615)).WriteNumber(d);
        }
    }

    internal override ResourceBase2 Clone()
    {
        // The constructor clones again, so the copy gets its own array.
        ResourceBase2 a = new IntArrayPayload(values);
        return a;
    }

    internal int[] GetValues()
    {
        return (int[])values.Clone();
    }
}

/// <summary>
/// Pairs a ClusterLevel item with a double weight; both are fixed at construction and exposed
/// through getters.
/// </summary>
internal struct Neighbor<T0>
{
    private readonly ClusterLevel<T0> item;
    private readonly double weight;

    public Neighbor(ClusterLevel<T0> item, double weight)
    {
        this.item = item;
        this.weight = weight;
    }

    public ClusterLevel<T0> GetItem()
    {
        ClusterLevel<T0> result = item;
        return result;
    }

    public double GetWeight()
    {
        double result = weight;
        return result;
    }

    public override string ToString()
    {
        // Fetches a format string from StringTable5 and fills it with the item and the weight as
        // arguments 0 and 1.
        string text = StringTable5.Lookup(-844425230);
        ClusterLevel<T0> current = GetItem();
        string result = string.Format(text, current, GetWeight());
        return result;
    }
}

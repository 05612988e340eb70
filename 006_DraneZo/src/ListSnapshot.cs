using System.Collections.Generic;

internal sealed class ListSnapshot : ResourceHolder4
{
    private List<int> values;

    internal ListSnapshot(List<int> values) : base(NodeKind10.NumberList)
    {
        this.values = values;
    }

    internal List<int> GetValues()
    {
        return values;
    }

    internal override void WriteTo(OutputWriter writer)
    {
        OutputWriter property = writer.WriteName(StringDecoder2.GetString(1579582790));
        property.WriteValue(values);
    }

    public override void Dispose()
    {
        // Dispose clears the list; Clone copies the elements into a new list, so other copies keep
        // their values. A second Dispose throws because the list is null.
        values.Clear();
        values = null;
    }

    /// <summary>
    /// The copy holds its own list with the same elements.
    /// </summary>
    internal override ResourceBase2 Clone()
    {
        ListSnapshot copy = new ListSnapshot(new List<int>(values));
        ResourceBase2 result = copy;
        return result;
    }
}

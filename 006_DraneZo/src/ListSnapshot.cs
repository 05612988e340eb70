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
        // Dispose clears the list, and Clone shares that list, so disposing one copy empties the
        // other. A second Dispose throws because the list is null.
        values.Clear();
        values = null;
    }

    /// <summary>
    /// The copy points at the same list instead of copying its elements.
    /// </summary>
    internal override ResourceBase2 Clone()
    {
        ListSnapshot copy = new ListSnapshot(values);
        ResourceBase2 result = copy;
        return result;
    }
}

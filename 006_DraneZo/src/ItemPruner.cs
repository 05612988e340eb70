/// <summary>
/// For an Element6 node, calls LoadAttributeNode for each item with an empty qualifier whose kind's
/// local name matches none of three encoded names, and reports Changed if any call was made. Other
/// nodes are Unchanged.
/// </summary>
internal sealed class ItemPruner : NodeRemovalVisitor
{
    public override FilterResult Resolve(Node4 node)
    {
        Element6 element = node as Element6;
        if (element == null)
        {
            return FilterResult.Unchanged;
        }

        FilterResult result = FilterResult.Unchanged;
        ItemSet5 items = Accessors.GetCollection(element);
        int count = items.Count();
        for (int i = 0; i < count; i++)
        {
            LookupKey2 key = items.GetItem(i);
            NullableText name = Accessors.GetKind(key.GetScope()).LocalName;
            if (NullableText.IsNullOrEmpty(key.GetQualifier())
                && !name.EqualsText(StringDecoder2.GetString(1580386483))
                && !name.EqualsText(StringDecoder2.GetString(1580387160))
                && !name.EqualsText(StringDecoder2.GetString(1580387171)))
            {
                Accessors.LoadAttributeNode(element, name);
                result = FilterResult.Changed;
                // Both counters step back so that the same index is read again, because the loop
                // expects that item to have left the collection.
                count--;
                i--;
            }
        }
        return result;
    }
}

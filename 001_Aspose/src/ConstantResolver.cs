/*
 * Returns the KeyedEntries given to the constructor on every call, whatever attribute values
 * Render receives.
 */
using System.Collections.Generic;

internal sealed class ConstantResolver : ITemplateRenderer
{
    private readonly KeyedEntries entries;

    public ConstantResolver(KeyedEntries entries)
    {
        this.entries = entries;
    }

    public KeyedEntries Render(IDictionary<AttributeId, object> values)
    {
        return entries;
    }
}

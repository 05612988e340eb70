/*
 * Wraps a mutable short and exposes it as a one-entry metadata list. GetName formats the current
 * value through a resource template, so GetPens reflects every SetCurrentValue call made before it
 * runs.
 */
using System.Text;

internal sealed class ShortValueHolder : IResourceCollections, INameProvider3
{
    private short currentValue;

    internal ShortValueHolder(short value)
    {
        currentValue = value;
    }

    internal short GetCurrentValue()
    {
        return currentValue;
    }

    internal void SetCurrentValue(short value)
    {
        currentValue = value;
    }

    public string GetName()
    {
        return string.Format(ResourceStrings.GetString(1336877229), currentValue);
    }

    public RequiredItem[] GetBrushes()
    {
        // Always returns a fresh empty array.
        return new RequiredItem[0];
    }

    public MetadataEntry[] GetPens()
    {
        var entries = new MetadataEntry[1];
        entries[0] = new MetadataEntry(ResourceStrings.GetString(1336922665), GetName());
        return entries;
    }
}

/// <summary>
/// Holds a property list and a ValueFormatter. Subclasses load content from a stream or a path.
/// </summary>
internal abstract class MetadataHolder
{
    private ValueFormatter container;
    private System.Collections.Generic.IEnumerable<GalnoRas.Metadata.Common.MetadataProperty> properties;
    internal abstract void LoadFrom(System.IO.Stream stream);
    internal abstract void LoadFromPath(string path);

    internal MetadataHolder(System.Collections.Generic.IEnumerable<GalnoRas.Metadata.Common.MetadataProperty> properties)
    {
        // Null properties are rejected, so Properties() never returns null. Each instance gets its
        // own ValueFormatter.
        ArgumentGuard.ThrowIfNull(properties, StringTable.GetTagName(-510274372));
        SetProperties(properties);
        SetContainer(new ValueFormatter());
    }

    protected ValueFormatter Container()
    {
        return container;
    }
    private void SetContainer(ValueFormatter value)
    {
        container = value;
    }

    protected System.Collections.Generic.IEnumerable<GalnoRas.Metadata.Common.MetadataProperty> Properties()
    {
        return properties;
    }
    private void SetProperties(System.Collections.Generic.IEnumerable<GalnoRas.Metadata.Common.MetadataProperty> value)
    {
        properties = value;
    }
}

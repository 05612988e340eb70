/// <summary>
/// Holds two counter values and a following text container, and exposes them as named entries
/// through IResources. During rendering, Dispatch looks up a list instance by the index source's
/// value and applies that instance's tab stop for the given level. It then hands the same
/// container, catalog and level to the next handler's RenderItem when one is set.
/// </summary>
internal sealed class ChainedHandler : IResources
{
    private CounterValue2 indexSource;
    private TextContainer2 nextHandler;
    private CounterValue2 valueSource;

    public CounterValue2 GetIndexSource()
    {
        return indexSource;
    }

    public void SetIndexSource(CounterValue2 value)
    {
        indexSource = value;
    }

    public TextContainer2 GetNextHandler()
    {
        return nextHandler;
    }

    public void SetNextHandler(TextContainer2 value)
    {
        nextHandler = value;
    }

    public CounterValue2 GetValueSource()
    {
        return valueSource;
    }

    public void SetValueSource(CounterValue2 value)
    {
        valueSource = value;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[]
        {
            new ItemDescriptor2(StringDecoder2.GetString(1580718878), valueSource)
        };
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        var entries = new System.Collections.Generic.List<ItemDescriptor4>();
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580718867), indexSource));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580718884), nextHandler));
        return entries.ToArray();
    }

    internal void Dispatch(RtfContainer container, StyleCatalog2 catalog, int level)
    {
        if (GetIndexSource() != null)
        {
            // The index source's value picks the catalog entry, and a null entry skips the
            // tab-stop step; level must be a valid index into that definition's tab stops.
            NumberingDefinition2 definition = catalog.GetListInstances()[GetIndexSource().GetValue()];
            if (definition != null)
            {
                definition.GetTabStops()[level].Apply(container, catalog);
            }
        }

        if (nextHandler != null)
        {
            nextHandler.RenderItem(container, catalog, level);
        }
    }
}

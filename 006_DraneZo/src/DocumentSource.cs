using System.Collections.Generic;

/// <summary>
/// Holds a document's settings and resource parts; every part but cache and elements starts null
/// until its setter is called.
/// </summary>
internal sealed class DocumentSource : IResources
{
    private TextSetting backBuffer;
    private DocumentOptions3 indexTable;
    private NumberingPart layout;
    private ResourceCollection2 palette;
    private ResourceCollection4 handler;
    private SectionWriter3 logger;
    private TextSetting cache = new TextSetting(StringDecoder2.GetString(1580666254));
    private ResourceProvider2 elements = new ResourceProvider2();

    public ResourceProvider2 GetElements()
    {
        return this.elements;
    }

    public void SetElements(ResourceProvider2 value)
    {
        this.elements = value;
    }

    public TextSetting GetCache()
    {
        return this.cache;
    }

    public void SetCache(TextSetting value)
    {
        this.cache = value;
    }

    public TextSetting GetBackBuffer()
    {
        return this.backBuffer;
    }

    public void SetBackBuffer(TextSetting value)
    {
        this.backBuffer = value;
    }

    public DocumentOptions3 GetIndexTable()
    {
        return this.indexTable;
    }

    public void SetIndexTable(DocumentOptions3 value)
    {
        this.indexTable = value;
    }

    public NumberingPart GetLayout()
    {
        return this.layout;
    }

    public void SetLayout(NumberingPart value)
    {
        this.layout = value;
    }

    public ResourceCollection2 GetPalette()
    {
        return this.palette;
    }

    public void SetPalette(ResourceCollection2 value)
    {
        this.palette = value;
    }

    public ResourceCollection4 GetHandler()
    {
        return this.handler;
    }

    public void SetHandler(ResourceCollection4 value)
    {
        this.handler = value;
    }

    public SectionWriter3 GetLogger()
    {
        return this.logger;
    }

    public void SetLogger(SectionWriter3 value)
    {
        this.logger = value;
    }

    /// <summary>
    /// Returns three fixed descriptors whose first and last fields are always empty; no field state
    /// is read.
    /// </summary>
    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[3]
        {
            new ItemDescriptor2(string.Empty, StringDecoder2.GetString(1580665935), StringDecoder2.GetString(1580717596), string.Empty),
            new ItemDescriptor2(string.Empty, StringDecoder2.GetString(1580665949), StringDecoder2.GetString(1580665939), string.Empty),
            new ItemDescriptor2(string.Empty, StringDecoder2.GetString(1580665857), StringDecoder2.GetString(1580665873), string.Empty)
        };
    }

    /// <summary>
    /// Lists the parts in a fixed order of seven keyed entries; a part never set still gets an
    /// entry with a null value, and palette's key sits between layout and elements, while handler
    /// is never listed.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        List<ItemDescriptor4> list = new List<ItemDescriptor4>();
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580666053), cache));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580666065), backBuffer));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580713008), indexTable));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580666108), layout));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580713471), palette));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580666096), elements));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580716514), logger));
        return list.ToArray();
    }

    /// <summary>
    /// Builds a container that always exists, but it only gets a section header and template when a
    /// logger is set; with no logger the container is returned bare.
    /// </summary>
    internal RtfContainer CreateDocument()
    {
        RtfContainer container = new RtfContainer(StringDecoder2.GetString(1580665988));
        StyleCatalog2 catalog = new StyleCatalog2(this);
        if (logger != null)
        {
            logger.BuildSectionHeader(container, catalog);
            logger.BuildTemplate(container, catalog, this);
        }
        return container;
    }
}

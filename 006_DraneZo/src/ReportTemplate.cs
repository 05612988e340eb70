/*
 * Groups the styles of a report template behind getters and setters: header, footer, watermark,
 * background, border, stamp, pages and layers. Only header and layers start with values, and the
 * rest stay null until set. GetRules exposes seven of them as named child nodes, and GetSheets
 * returns three fixed name/value pairs. BuildDocument asks the pages writer, if one is set, to
 * write a title and then a summary into a new content writer.
 */
using System.Collections.Generic;

internal sealed class ReportTemplate : IStyleCatalog
{
    private NamedItem footer;

    private ChannelSetup watermark;

    private BackgroundStyle background;

    private ExportSectionBuilder border;

    private StampStyle stamp;

    private DocumentBodyWriter pages;

    /// <summary>
    /// The default header is created with a looked-up name; SetHeader replaces it, and may set it
    /// to null.
    /// </summary>
    private NamedItem header = new NamedItem(StringTable5.Lookup(-844714771));

    private ProviderDescriptor3 layers = new ProviderDescriptor3();

    public ProviderDescriptor3 GetLayers()
    {
        return layers;
    }

    public void SetLayers(ProviderDescriptor3 value)
    {
        layers = value;
    }

    public NamedItem GetHeader()
    {
        return header;
    }

    public void SetHeader(NamedItem value)
    {
        header = value;
    }

    public NamedItem GetFooter()
    {
        return footer;
    }

    public void SetFooter(NamedItem value)
    {
        footer = value;
    }

    public ChannelSetup GetWatermark()
    {
        return watermark;
    }

    public void SetWatermark(ChannelSetup value)
    {
        watermark = value;
    }

    public BackgroundStyle GetBackground()
    {
        return background;
    }

    public void SetBackground(BackgroundStyle value)
    {
        background = value;
    }

    public ExportSectionBuilder GetBorder()
    {
        return border;
    }

    public void SetBorder(ExportSectionBuilder value)
    {
        border = value;
    }

    public StampStyle GetStamp()
    {
        return stamp;
    }

    public void SetStamp(StampStyle value)
    {
        stamp = value;
    }

    public DocumentBodyWriter GetPages()
    {
        return pages;
    }

    public void SetPages(DocumentBodyWriter value)
    {
        pages = value;
    }

    public NameValuePair2[] GetSheets()
    {
        // A new array of new pairs is built on each call, so changing one result does not affect
        // later calls.
        return new NameValuePair2[3]
        {
            new NameValuePair2(string.Empty, StringTable5.Lookup(-844714834), StringTable5.Lookup(-844728449), string.Empty),
            new NameValuePair2(string.Empty, StringTable5.Lookup(-844714832), StringTable5.Lookup(-844714686), string.Empty),
            new NameValuePair2(string.Empty, StringTable5.Lookup(-844714636), StringTable5.Lookup(-844714748), string.Empty),
        };
    }

    public ChildNode2[] GetRules()
    {
        List<ChildNode2> list = new List<ChildNode2>();
        // Each member is cast to IStyleCatalog, and a member that is still null is passed on as
        // null. Stamp is not among the seven rules.
        list.Add(new ChildNode2(StringTable5.Lookup(-844714712), (IStyleCatalog)header));
        list.Add(new ChildNode2(StringTable5.Lookup(-844714556), (IStyleCatalog)footer));
        list.Add(new ChildNode2(StringTable5.Lookup(-844733149), (IStyleCatalog)watermark));
        list.Add(new ChildNode2(StringTable5.Lookup(-844714529), (IStyleCatalog)background));
        list.Add(new ChildNode2(StringTable5.Lookup(-844733218), (IStyleCatalog)border));
        list.Add(new ChildNode2(StringTable5.Lookup(-844714525), (IStyleCatalog)layers));
        list.Add(new ChildNode2(StringTable5.Lookup(-844730159), (IStyleCatalog)pages));
        return list.ToArray();
    }

    internal ContentWriter BuildDocument()
    {
        ContentWriter writer = new ContentWriter(StringTable5.Lookup(-844714505));
        // The context wraps this template, and the template is also passed to WriteSummary, so
        // both see the current member values.
        DocumentContext3 context = new DocumentContext3(this);
        // When no pages writer is set, the writer is returned with nothing written by pages.
        pages?.WriteTitle(writer, context);
        pages?.WriteSummary(writer, context, this);
        return writer;
    }
}

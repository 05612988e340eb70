using System.Collections.Generic;

/// <summary>
/// Keeps eight optional border slots and turns them into output in two ways. BuildLinkEntries pairs
/// all eight slots with decoded names. RenderSlots writes six of them through
/// TableBorders.WriteMergedBorder, skipping any that are null, and leaves banner and widget out.
/// Header, footer, sidebar and toolbar use the same decoded name in both methods, while leading and
/// trailing use different ones.
/// </summary>
internal sealed class ChildSlots : IResources
{
    /// <summary>
    /// Every slot starts null. A null slot is left out of RenderSlots but is still listed by
    /// BuildLinkEntries.
    /// </summary>
    private BorderProperties header;
    private BorderProperties footer;
    private BorderProperties sidebar;
    private BorderProperties toolbar;
    private BorderProperties leading;
    private BorderProperties trailing;
    private BorderProperties banner;
    private BorderProperties widget;

    public BorderProperties GetHeader()
    {
        return this.header;
    }

    public void SetHeader(BorderProperties value)
    {
        this.header = value;
    }

    public BorderProperties GetFooter()
    {
        return this.footer;
    }

    public void SetFooter(BorderProperties value)
    {
        this.footer = value;
    }

    public BorderProperties GetSidebar()
    {
        return this.sidebar;
    }

    public void SetSidebar(BorderProperties value)
    {
        this.sidebar = value;
    }

    public BorderProperties GetToolbar()
    {
        return this.toolbar;
    }

    public void SetToolbar(BorderProperties value)
    {
        this.toolbar = value;
    }

    public BorderProperties GetBanner()
    {
        return this.banner;
    }

    public void SetBanner(BorderProperties value)
    {
        this.banner = value;
    }

    public BorderProperties GetWidget()
    {
        return this.widget;
    }

    public void SetWidget(BorderProperties value)
    {
        this.widget = value;
    }

    /// <summary>
    /// Returns a new empty array on each call rather than null, so callers can iterate the result
    /// without a check.
    /// </summary>
    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[0];
    }

    /// <summary>
    /// The result always has eight entries in a fixed order, header first and widget last; an unset
    /// slot still gets an entry, carrying null as its value.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        List<ItemDescriptor4> entries = new List<ItemDescriptor4>();
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580697898), this.header));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580725851), this.footer));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719880), this.sidebar));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719903), this.toolbar));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663229), this.leading));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663219), this.trailing));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663306), this.banner));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663326), this.widget));
        return entries.ToArray();
    }

    /// <summary>
    /// Slots are written in the order trailing, leading, header, footer, toolbar, sidebar, each
    /// with the flag true; null slots are skipped, so with every slot null nothing is written.
    /// </summary>
    internal void RenderSlots(RtfContainer container, StyleCatalog2 styles, BreakElement element, ParagraphCollection paragraphs, MergeNodeBuilder builder)
    {
        if (this.trailing != null)
        {
            TableBorders.WriteMergedBorder(container, this.trailing, true, element, paragraphs, builder, StringDecoder2.GetString(1580662849));
        }

        if (this.leading != null)
        {
            // Leading is written after trailing, so swapping these blocks changes the order of the
            // merged borders sent to the container.
            TableBorders.WriteMergedBorder(container, this.leading, true, element, paragraphs, builder, StringDecoder2.GetString(1580662870));
        }

        if (this.header != null)
        {
            TableBorders.WriteMergedBorder(container, this.header, true, element, paragraphs, builder, StringDecoder2.GetString(1580697898));
        }

        if (this.footer != null)
        {
            TableBorders.WriteMergedBorder(container, this.footer, true, element, paragraphs, builder, StringDecoder2.GetString(1580725851));
        }

        if (this.toolbar != null)
        {
            TableBorders.WriteMergedBorder(container, this.toolbar, true, element, paragraphs, builder, StringDecoder2.GetString(1580719903));
        }

        if (this.sidebar != null)
        {
            TableBorders.WriteMergedBorder(container, this.sidebar, true, element, paragraphs, builder, StringDecoder2.GetString(1580719880));
        }
    }
}

/*
 * Holds an ordered list of child resources (paragraph writers and break elements) plus a root
 * section rule, and writes them into an RtfContainer. BuildReport adds a new block to the target,
 * fills it with fixed fields and six labelled rows, and then renders each child in list order.
 * Each row's content comes from ApplyTypeValue, which writes the matching frames from child
 * paragraphs' sections and falls back to the root rule's frame when none match. SetRootRule must
 * be called before BuildReport, because ApplyTypeValue reads rootRule without a null check.
 */
using System.Collections.Generic;

internal sealed class ChildContainer3 : IResources
{
    private SectionProperties rootRule;
    private List<IResources> children = new List<IResources>();
    public ChildContainer3()
    {
    }
    /// <summary>
    /// Returns the live list rather than a copy, so callers that add or remove items change this
    /// container's contents.
    /// </summary>
    public List<IResources> GetChildren()
    {
        List<IResources> result = children;
        return result;
    }
    /// <summary>
    /// Replaces the whole list; passing null would make the next Add or foreach throw.
    /// </summary>
    public void SetChildren(List<IResources> value)
    {
        children = value;
    }
    public SectionProperties GetRootRule()
    {
        SectionProperties result = rootRule;
        return result;
    }
    public void SetRootRule(SectionProperties value)
    {
        rootRule = value;
    }
    /// <summary>
    /// Appends the item and returns its index. For example, with two children already present it
    /// returns 2.
    /// </summary>
    internal int AddItem(ParagraphWriter item)
    {
        int result = -1;
        children.Add(item);
        result = children.Count - 1;
        return result;
    }
    /// <summary>
    /// Later children shift down by one, so indices returned earlier by AddItem for those children
    /// no longer point to them.
    /// </summary>
    internal void RemoveChildAt(int index)
    {
        children.RemoveAt(index);
    }
    internal void AddNode(BreakElement node)
    {
        children.Add(node);
    }
    /// <summary>
    /// Always returns an empty array, whatever the children are.
    /// </summary>
    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[0];
    }
    /// <summary>
    /// Builds one entry per ParagraphWriter or BreakElement, in list order, and skips any other
    /// IResources type. The root rule is always added last, even when it is null, so two paragraphs
    /// and one break give four entries.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        List<ItemDescriptor4> entries = new List<ItemDescriptor4>();
        foreach (IResources child in children)
        {
            var paragraph = child as ParagraphWriter;
            if (paragraph != null)
            {
                entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580716535), paragraph));
                continue;
            }
            var breakElement = child as BreakElement;
            if (breakElement != null)
            {
                entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580716431), breakElement));
            }
        }
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580716417), rootRule));
        ItemDescriptor4[] result = entries.ToArray();
        return result;
    }
    /// <summary>
    /// Adds the same five name/value pairs on every call; styles is not read.
    /// </summary>
    internal void AddStandardFields(RtfContainer container, StyleCatalog2 styles)
    {
        container.AddItem(new TextDefaults(StringDecoder2.GetString(1580672231), StringDecoder2.GetString(1580708995)));
        container.AddItem(new TextDefaults(StringDecoder2.GetString(1580672209), StringDecoder2.GetString(1580708995)));
        container.AddItem(new TextDefaults(StringDecoder2.GetString(1580726158), StringDecoder2.GetString(1580666009)));
        container.AddItem(new TextDefaults(StringDecoder2.GetString(1580725868), StringDecoder2.GetString(1580666002)));
        container.AddItem(new TextDefaults(StringDecoder2.GetString(1580666022), StringDecoder2.GetString(1580717535)));
    }
    /// <summary>
    /// frameName selects the primary or the secondary frame slot. Child frames are only considered
    /// when the root rule's frame in that slot exists and has the requested kind. Every matching
    /// child frame is written, in child order. For example, if the root's primary kind is First and
    /// two children also have First primary frames, both children are written and the root is
    /// skipped.
    /// </summary>
    internal void ApplyTypeValue(RtfContainer container, StyleCatalog2 styles, string frameName, ValueSelector.WTypeValue typeValue)
    {
        if (frameName == StringDecoder2.GetString(1580671331) && rootRule.GetPrimaryFrame() != null && rootRule.GetPrimaryFrame().GetKind() == typeValue)
        {
            bool useRoot = true;
            foreach (IResources child in children)
            {
                var paragraph = child as ParagraphWriter;
                if (paragraph != null && paragraph.GetSection() != null && paragraph.GetSection().fexo() != null && paragraph.GetSection().fexo().GetPrimaryFrame() != null && paragraph.GetSection().fexo().GetPrimaryFrame().GetKind() == typeValue)
                {
                    paragraph.GetSection().fexo().GetPrimaryFrame().ApplyContext(container, styles);
                    useRoot = false;
                }
            }
            // The root frame is applied only when no child matched, so it serves as the fallback
            // and is not written alongside the children's frames.
            if (useRoot && rootRule.GetPrimaryFrame().GetKind() == typeValue)
            {
                rootRule.GetPrimaryFrame().ApplyContext(container, styles);
            }
        }
        // The secondary-frame branch mirrors the primary one and is checked independently, so one
        // call can run both only if frameName matched both strings.
        if (frameName == StringDecoder2.GetString(1580671350) && rootRule.GetSecondaryFrame() != null && rootRule.GetSecondaryFrame().GetKind() == typeValue)
        {
            bool useRoot = true;
            foreach (IResources child in children)
            {
                var paragraph = child as ParagraphWriter;
                if (paragraph != null && paragraph.GetSection() != null && paragraph.GetSection().fexo() != null && paragraph.GetSection().fexo().GetSecondaryFrame() != null && paragraph.GetSection().fexo().GetSecondaryFrame().GetKind() == typeValue)
                {
                    paragraph.GetSection().fexo().GetSecondaryFrame().ApplyContext(container, styles);
                    useRoot = false;
                }
            }
            if (useRoot && rootRule.GetSecondaryFrame().GetKind() == typeValue)
            {
                rootRule.GetSecondaryFrame().ApplyContext(container, styles);
            }
        }
    }
    /// <summary>
    /// The block is attached to container before it is filled, and each row is attached to block
    /// before ApplyTypeValue writes into it. The rows alternate between the two frame slots, using
    /// kind First for the first pair and Odd for the remaining four. Children are written after all
    /// rows.
    /// </summary>
    internal void BuildReport(RtfContainer container, StyleCatalog2 styles, DocumentSource source)
    {
        RtfContainer row;
        RtfContainer block = new RtfContainer(StringDecoder2.GetString(1580696413));
        container.AddHost(block);
        AddStandardFields(block, styles);
        row = new RtfContainer(StringDecoder2.GetString(1580666699));
        row.AddItem(new TextDefaults(StringDecoder2.GetString(1580666718), StringDecoder2.GetString(1580716262)));
        block.AddHost(row);
        ApplyTypeValue(row, styles, StringDecoder2.GetString(1580671331), ValueSelector.WTypeValue.First);
        row = new RtfContainer(StringDecoder2.GetString(1580666699));
        row.AddItem(new TextDefaults(StringDecoder2.GetString(1580666718), StringDecoder2.GetString(1580716878)));
        block.AddHost(row);
        ApplyTypeValue(row, styles, StringDecoder2.GetString(1580671350), ValueSelector.WTypeValue.First);
        row = new RtfContainer(StringDecoder2.GetString(1580666699));
        row.AddItem(new TextDefaults(StringDecoder2.GetString(1580666718), StringDecoder2.GetString(1580716918)));
        block.AddHost(row);
        ApplyTypeValue(row, styles, StringDecoder2.GetString(1580671331), ValueSelector.WTypeValue.Odd);
        row = new RtfContainer(StringDecoder2.GetString(1580666699));
        row.AddItem(new TextDefaults(StringDecoder2.GetString(1580666718), StringDecoder2.GetString(1580716828)));
        block.AddHost(row);
        ApplyTypeValue(row, styles, StringDecoder2.GetString(1580671350), ValueSelector.WTypeValue.Odd);
        row = new RtfContainer(StringDecoder2.GetString(1580666699));
        row.AddItem(new TextDefaults(StringDecoder2.GetString(1580666718), StringDecoder2.GetString(1580716842)));
        block.AddHost(row);
        ApplyTypeValue(row, styles, StringDecoder2.GetString(1580671331), ValueSelector.WTypeValue.Odd);
        row = new RtfContainer(StringDecoder2.GetString(1580666699));
        row.AddItem(new TextDefaults(StringDecoder2.GetString(1580666718), StringDecoder2.GetString(1580716851)));
        block.AddHost(row);
        ApplyTypeValue(row, styles, StringDecoder2.GetString(1580671350), ValueSelector.WTypeValue.Odd);
        // Only BreakElement receives source. Children of any other type are silently skipped.
        foreach (object child in GetChildren())
        {
            var paragraph = child as ParagraphWriter;
            if (paragraph != null)
            {
                paragraph.WriteParagraph(block, styles);
                continue;
            }
            var breakElement = child as BreakElement;
            if (breakElement != null)
            {
                breakElement.Render(block, styles, source);
            }
        }
    }
}

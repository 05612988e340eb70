/*
 * Check that reports missing, badly sized or title-duplicating description elements. It pins the
 * missing case to the first element found by tag name, or else to the document element.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class MetaDescriptionCheck : NamedProvider, IItemProvider
{
    public MetaDescriptionCheck()
        : base(StringTable5.Lookup(-845018970), StringTable5.Lookup(-845018960))
    {
        SetMessage(StringTable5.Lookup(-845018807));
        SetAliases(new string[] { StringTable5.Lookup(-844710035) });
    }

    internal override IList<ElementBinding> GetItems(Context4 context)
    {
        List<ElementBinding> list = new List<ElementBinding>();
        IEnumerable<PageElement> enumerable = ((IEnumerable<Node3>)context.SelectNodes(StringTable5.Lookup(-845018849))).Select(node => node as PageElement);
        ObjectKindWrapper target = new ObjectKindWrapper(context.DocumentElement);
        HtmlElement element = (HtmlElement)context.GetElementsByTagName(StringTable5.Lookup(-844871654)).FirstOrDefault();
        if (element != null)
        {
            target = new ObjectKindWrapper(element);
        }
        // With no matches, a single item carries the default message and the loop below adds
        // nothing.
        if (!enumerable.Any())
        {
            list.Add(new ElementBinding(this, GetMessage(), target));
        }
        foreach (PageElement item in enumerable)
        {
            // Lengths from 70 to 155 inclusive pass, while 69 or 156 is reported; one element may
            // also get the title item below.
            if (item.Content.Length < 70 || item.Content.Length > 155)
            {
                list.Add(new ElementBinding(this, StringTable5.Lookup(-845018832), new ObjectKindWrapper(item)));
            }
            if (context.Title.Equals(item.Content) && item.Content.Length > 0)
            {
                list.Add(new ElementBinding(this, StringTable5.Lookup(-845018671), new ObjectKindWrapper(item)));
            }
        }
        return list;
    }
}

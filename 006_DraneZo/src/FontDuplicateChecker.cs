/*
 * A validation rule that reports elements sharing one source or link target while differing in a
 * second attribute. The constructor registers the rule's texts, a value through gqsr and two
 * aliases. GetItems walks those aliases, queries the context for matching elements, groups them
 * and wraps each conflicting element in an ElementBinding with a message string.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class FontDuplicateChecker : NamedProvider, IValidationRule
{
    public FontDuplicateChecker() : base(StringTable5.Lookup(-844760820), StringTable5.Lookup(-844760815))
    {
        this.gqsr(StringTable5.Lookup(-844760791));
        this.SetAliases(new string[]
        {
            StringTable5.Lookup(-844883722),
            StringTable5.Lookup(-844711672)
        });
    }

    internal override IList<ElementBinding> GetItems(Context4 context)
    {
        List<ElementBinding> list = new List<ElementBinding>();
        // Each of the two registered aliases selects one branch, and any other alias adds nothing.
        // With no conflicts the returned list is empty.
        foreach (string current in this.GetAliases())
        {
            if (current == StringTable5.Lookup(-844711672))
            {
                // Only Src groups of two or more survive, and a node that is not an image element
                // makes the cast throw. Example: three images sharing a Src with Alt values a, a
                // and b are all flagged, because each finds a different Alt in its group.
                IEnumerable<HtmlImageElement> images = context.__n09ebcd1c293224793a4ebbe0(current)
                    .Select(node => (HtmlImageElement)node)
                    .GroupBy(image => image.Src)
                    .Where(group => group.Count() > 1)
                    .SelectMany(group => group);
                foreach (HtmlImageElement image in images)
                {
                    if (images.Any(other => other.Src == image.Src && !other.Alt.Equals(image.Alt)))
                    {
                        list.Add(new ElementBinding(this, StringTable5.Lookup(-844760673), new ObjectKindWrapper(image)));
                    }
                }

                // Checkboxes are fetched with their own lookup key rather than the alias, then
                // grouped by Src and flagged the same way.
                IEnumerable<CheckBoxElement> checkBoxes = context.__n09ebcd1c293224793a4ebbe0(StringTable5.Lookup(-844759453))
                    .Select(node => (CheckBoxElement)node)
                    .GroupBy(checkBox => checkBox.Src)
                    .Where(group => group.Count() > 1)
                    .SelectMany(group => group);
                foreach (CheckBoxElement checkBox in checkBoxes)
                {
                    if (checkBoxes.Any(other => other.Src == checkBox.Src && other.Alt != checkBox.Alt))
                    {
                        list.Add(new ElementBinding(this, StringTable5.Lookup(-844760673), new ObjectKindWrapper(checkBox)));
                    }
                }
            }
            else if (current == StringTable5.Lookup(-844883722))
            {
                IEnumerable<FontLinkEntry> links = context.__n09ebcd1c293224793a4ebbe0(current)
                    .Select(node => (FontLinkEntry)node)
                    .GroupBy(link => link.Href)
                    .Where(group => group.Count() > 1)
                    .SelectMany(group => group);
                foreach (FontLinkEntry link in links)
                {
                    // Links conflict when they share an Href but fgoo gives different results for
                    // them.
                    if (links.Any(other => other.Href == link.Href && FontIdentity2.fgoo(other) != FontIdentity2.fgoo(link)))
                    {
                        list.Add(new ElementBinding(this, StringTable5.Lookup(-844760649), new ObjectKindWrapper(link)));
                    }
                }
            }
        }
        return list;
    }
}

/*
 * Builds EncodingSource entries from a Document8 in two passes, all owned by this provider: first
 * from elements of one query, then, only when a second query matches several elements, from those
 * lacking two attributes. The three strings set as tags are the same ones GetChildren and
 * HasChildElements query with.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class TreeNodeProvider : ProviderBase3, IRule
{
    public TreeNodeProvider() : base(StringDecoder2.GetString(1580445210), StringDecoder2.GetString(1580445228))
    {
        this.SetTitle(StringDecoder2.GetString(1580445245));
        this.SetTags(new string[]
        {
            StringDecoder2.GetString(1580670894),
            StringDecoder2.GetString(1580493855),
            StringDecoder2.GetString(1580565531)
        });
    }

    internal override IList<EncodingSource> GetChildren(Document8 document)
    {
        List<EncodingSource> list = new List<EncodingSource>();

        // Only elements with at least one matching descendant pass; Cast throws if a passing item
        // is not a DomElement.
        foreach (DomElement element in document.epvq(StringDecoder2.GetString(1580493855)).Where(HasChildElements).Cast<DomElement>())
        {
            // Parentless elements are always added, and others only when their parent's lowercased
            // tag name differs from the string the second query uses, so children of such parents
            // are skipped here.
            if (element.ParentElement == null)
            {
                list.Add(new EncodingSource(this, StringDecoder2.GetString(1580445228), new ContentWrapper2(element)));
            }
            else if (element.ParentElement.TagName.ToLower() != StringDecoder2.GetString(1580670894))
            {
                list.Add(new EncodingSource(this, StringDecoder2.GetString(1580445228), new ContentWrapper2(element)));
            }
        }

        HtmlCollection elements = document.epvq(StringDecoder2.GetString(1580670894));
        // Zero or one match adds nothing; two or more add each match lacking both attributes,
        // under a kind string different from the first pass.
        if (elements.Count() > 1)
        {
            IEnumerable<DomElement> elements2 = elements.Where(IsSelectableElement).Select(AsHtmlElement);
            if (elements2.Any())
            {
                foreach (DomElement item in elements2)
                {
                    list.Add(new EncodingSource(this, StringDecoder2.GetString(1580445422), new ContentWrapper2(item)));
                }
            }
        }

        return list;
    }

    /// <summary>
    /// True when GetElementsByTagName finds any descendant for the third tag string.
    /// </summary>
    private static bool HasChildElements(Element6 element)
    {
        return element.GetElementsByTagName(StringDecoder2.GetString(1580565531)).Any();
    }

    /// <summary>
    /// Selectable only if the element has neither attribute.
    /// </summary>
    private static bool IsSelectableElement(Element6 element)
    {
        return !element.HasAttribute(StringDecoder2.GetString(1580490277))
            && !element.HasAttribute(StringDecoder2.GetString(1580490266));
    }

    private static DomElement AsHtmlElement(Element6 element)
    {
        return element as DomElement;
    }
}

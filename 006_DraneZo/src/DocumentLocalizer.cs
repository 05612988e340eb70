/*
 * Rewrites a Document8 tree in place, passing text that contains one decoded token to
 * TemplateExpander.Expand: direct text nodes, attribute values, attribute names and leaf element
 * text. Localize configures the expander with the scope and target URI, stores it and starts a
 * depth-first walk from the root. Children whose style attribute also holds a second token go to
 * the expander's ProcessElement instead of recursion, and elements it queues are detached after
 * that level's loop.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class DocumentLocalizer
{
    private Document8 seed;
    private Document8 targetDocument;
    private TemplateExpander localizer;

    public DocumentLocalizer(Document8 seed)
    {
        this.seed = seed;
    }

    private TemplateExpander Localizer
    {
        get { return localizer; }
    }

    private void SetLocalizer(TemplateExpander localizer)
    {
        this.localizer = localizer;
    }

    /// <summary>
    /// The expander is configured before it is stored, and Localizer stays null until this runs.
    /// </summary>
    public void Localize(TemplateExpander localizer, string targetDocumentAbsoluteUri, FeatureToggle localizationOutputData)
    {
        localizer.ApplyScope(localizationOutputData);
        localizer.ProcessName(targetDocumentAbsoluteUri);
        SetLocalizer(localizer);
        LocalizeDocument();
    }

    private void LocalizeDocument()
    {
        var rootElement = seed.DocumentElement;
        LocalizeElement(rootElement, Localizer.GetCurrentValue());
    }

    private static bool IsStyleAttribute(DomAttribute a)
    {
        return a.Name.ToLowerInvariant() == StringDecoder2.GetString(1580451240);
    }

    private static bool HasUrlReference(DomAttribute a)
    {
        // A null attribute, from a child with no matching style attribute, yields false.
        return a != null && IsStyleAttribute(a) && a.Value.Contains(StringDecoder2.GetString(1580450886));
    }

    internal void LocalizeElement(Element6 context, object stringValueType)
    {
        List<Element6> toRemove = new List<Element6>();

        // Copied so the loop walks a fixed set of children while they are being changed.
        var localizableChildren = context.Children.ToList();

        // Node type 3 is a DOM text node.
        var contextTexts = Node4.NodeAccess.GetChildNodeList(context).Where(node => node.NodeType == 3);

        foreach (var txt in contextTexts.ToList())
        {
            if (!txt.TextContent.Contains(StringDecoder2.GetString(1580450895)))
                continue;

            var localization = Localizer.Expand(txt.TextContent);
            txt.TextContent = localization;
        }

        foreach (var child in localizableChildren)
        {
            DomAttribute referenceAttribute = null;

            for (int i = 0; i < child.Attributes.Length; i++)
            {
                DomAttribute attribute = child.Attributes[i];

                if (attribute.Value.Contains(StringDecoder2.GetString(1580450895)))
                {
                    // A matching style attribute is only remembered for the check below; if
                    // several match, the last one wins.
                    if (IsStyleAttribute(attribute))
                        referenceAttribute = attribute;
                    else
                        attribute.Value = Localizer.Expand(attribute.Value);
                }

                if (attribute.Name.Contains(StringDecoder2.GetString(1580450895)))
                {
                    child.RemoveAttribute(attribute.Name);
                    // Removal shifts later attributes down, so i-- makes the loop revisit this
                    // index; an empty expanded name drops the attribute, whose value was already
                    // expanded above.
                    i--;

                    string localizedName = Localizer.Expand(attribute.Name);
                    if (localizedName.Length != 0)
                        child.SetAttribute(localizedName, attribute.Value);
                }
            }

            if (child.ChildElementCount == 0)
            {
                if (child.TextContent.Contains(StringDecoder2.GetString(1580450895)))
                {
                    string localized = Localizer.Expand(child.TextContent);
                    child.TextContent = localized;
                }
            }
            else
            {
                if (HasUrlReference(referenceAttribute))
                    Localizer.ProcessElement(this, child, toRemove);
                else
                    LocalizeElement(child, stringValueType);
            }
        }

        // removing if requested by localizer
        while (toRemove.Count > 0)
        {
            // Drains the queue from its end, detaching each element from its parent.
            var item = toRemove.Last();
            var parentElement = item.ParentElement;
            toRemove.Remove(parentElement.RemoveChild(item) as Element6);
        }
    }
}

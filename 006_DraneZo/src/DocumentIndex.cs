/*
 * Indexes a document tree lazily. Properties come from one keyed entry of the node's stream value.
 * Elements and attributes are gathered by a recursive walk of the child nodes, and an id map is
 * built from the elements. Each cache is built on the first call to its accessor and then returned
 * as is, so nodes added to the tree later are not seen. ResolveElement uses the id map and falls
 * back to a placeholder for unknown ids.
 */
using System.Collections.Generic;

internal sealed partial class DocumentIndex : TreeNode17, IContentSource, IParentNode2, ITreeNode
{
    private DefaultValueDictionary<string, string> properties;
    private DefaultValueDictionary<int, IItemCollection2> itemCollections;
    private DefaultValueDictionary<string, IDocumentInfo> documentInfosByName;
    private List<IDocumentInfo> elements;
    private List<IVersionProvider> attributes;
    private Dictionary<int, IDocumentInfo> elementsById;

    public DefaultValueDictionary<string, string> Properties()
    {
        if (this.properties == null)
        {
            this.properties = new DefaultValueDictionary<string, string>();
            // If the keyed entry is absent, the dictionary stays empty but non-null, so the lookup
            // is not repeated on later calls.
            if (GetValue().GetEntries().ContainsKey(StringDecoder2.GetString(1581101919)))
            {
                foreach (KeyValuePair<string, IStreamObject> entry in GetValue().GetEntries()[StringDecoder2.GetString(1581101919)].GetEntries())
                {
                    this.properties.Add(entry.Key, entry.Value.ToString());
                }
            }
        }
        return this.properties;
    }

    private IItemCollection2 CreateFieldHolder(IStreamObject source)
    {
        IItemCollection2 result = new FormFieldHolder(source, this);
        return result;
    }

    /// <summary>
    /// Returns null for a null source or for one without channel state; otherwise ResolveElement
    /// supplies either a known element or a placeholder.
    /// </summary>
    private IDocumentInfo ResolveDocumentInfo(IStreamObject source)
    {
        if (source == null)
        {
            return null;
        }
        IChannelState state = source.GetWav();
        if (state == null)
        {
            return null;
        }
        return ResolveElement(state);
    }

    public List<IDocumentInfo> Elements()
    {
        if (this.elements == null)
        {
            this.elements = new List<IDocumentInfo>();
            CollectElements(this.elements, this);
        }
        return this.elements;
    }

    public List<IVersionProvider> Attributes()
    {
        if (this.attributes == null)
        {
            this.attributes = new List<IVersionProvider>();
            CollectAttributes(this.attributes, this);
        }
        return this.attributes;
    }

    private Dictionary<int, IDocumentInfo> GetElementsById()
    {
        if (this.elementsById == null)
        {
            this.elementsById = new Dictionary<int, IDocumentInfo>();
            // Elements without channel state are skipped. For a repeated id the first element in
            // walk order wins; for example, two elements with id 7 leave 7 mapped to the earlier
            // one.
            foreach (IDocumentInfo element in this.Elements())
            {
                if (!element.GetValue().HasWav())
                {
                    continue;
                }
                int id = element.GetValue().GetWav().GetId();
                if (!this.elementsById.ContainsKey(id))
                {
                    this.elementsById.Add(id, element);
                }
            }
        }
        return this.elementsById;
    }

    public IDocumentInfo ResolveElement(IChannelState state)
    {
        IDocumentInfo result;
        if (!GetElementsById().TryGetValue(state.GetId(), out result))
        {
            // The placeholder is made fresh on each miss and is not added to the cache.
            result = new PlaceholderElement2(state);
        }
        return result;
    }

    /// <summary>
    /// Pre-order walk: a qualifying node is added before its descendants, and the walk recurses
    /// into every child whether or not that child qualified.
    /// </summary>
    private static void CollectElements(List<IDocumentInfo> items, ITreeNode node)
    {
        foreach (ITreeNode child in node.GetChildren())
        {
            if (child is IDocumentInfo)
            {
                if (child.GetValue().GetWav() != null)
                {
                    items.Add(child as IDocumentInfo);
                }
            }
            CollectElements(items, child);
        }
    }

    /// <summary>
    /// Uses the same walk as CollectElements but applies no channel-state filter.
    /// </summary>
    private static void CollectAttributes(List<IVersionProvider> items, ITreeNode node)
    {
        foreach (ITreeNode child in node.GetChildren())
        {
            if (child is IVersionProvider)
            {
                items.Add(child as IVersionProvider);
            }
            CollectAttributes(items, child);
        }
    }
}

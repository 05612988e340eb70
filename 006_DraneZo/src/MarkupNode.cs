using System;
using System.Collections.Generic;

/// <summary>
/// Tree node with a name, an optional value, a registry and lazily created children; attributes
/// keep insertion order and may repeat a name.
/// </summary>
internal sealed class MarkupNode : IDisposable
{
    private string name;
    private HttpMessageHandler value;
    private NamedRegistry provider;
    private List<MarkupNode> children;
    private string text;
    private List<MarkupNode.NodeAttribute> attributes = new List<MarkupNode.NodeAttribute>();

    public MarkupNode(string name, HttpMessageHandler value, NamedRegistry provider) : this(name, provider)
    {
        this.value = value;
    }

    public MarkupNode(string name, NamedRegistry provider)
    {
        this.name = name;
        this.provider = provider;
    }

    public string GetName()
    {
        return name;
    }

    public HttpMessageHandler GetValue()
    {
        return value;
    }

    public bool HasValue()
    {
        return value != null;
    }

    public NamedRegistry GetProvider()
    {
        return provider;
    }

    /// <summary>
    /// Throws if the provider is null, unlike IsProviderEnabled, which checks for it.
    /// </summary>
    public string Resolve(string key)
    {
        return provider.GetValueText(key);
    }

    /// <summary>
    /// False both when there is no provider and when it holds no entries.
    /// </summary>
    public bool IsProviderEnabled()
    {
        if (provider == null)
        {
            return false;
        }
        return provider.GetCount() != 0;
    }

    public void AddChild(MarkupNode child)
    {
        // The child list is only created on the first add, so a node that never had children keeps
        // it null.
        if (children == null)
        {
            children = new List<MarkupNode>();
        }
        children.Add(child);
    }

    public bool HasChildren()
    {
        if (children == null)
        {
            return false;
        }
        return children.Count != 0;
    }

    /// <summary>
    /// Only an index past the end returns null; a negative index throws, and so does any index on a
    /// node that never had children.
    /// </summary>
    public MarkupNode GetChild(int index)
    {
        if (index >= children.Count)
        {
            return null;
        }
        return children[index];
    }

    /// <summary>
    /// Returns the first match by ordinal name comparison; throws if no child was ever added.
    /// </summary>
    public MarkupNode FindChild(string childName)
    {
        foreach (MarkupNode child in children)
        {
            if (child.GetName() == childName)
            {
                return child;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the live list, or null when no child was ever added, so callers must check
    /// HasChildren first.
    /// </summary>
    public IEnumerable<MarkupNode> GetChildren()
    {
        return children;
    }

    public IEnumerable<MarkupNode> GetChildrenNamed(string childName)
    {
        List<MarkupNode> result = new List<MarkupNode>();
        foreach (MarkupNode child in children)
        {
            if (child.GetName() == childName)
            {
                result.Add(child);
            }
        }
        return result;
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string text)
    {
        this.text = text;
    }

    public void AddAttribute(string attributeName, Node5 attributeValue)
    {
        attributes.Add(new MarkupNode.NodeAttribute(attributeName, attributeValue));
    }

    /// <summary>
    /// With duplicate names, the earliest added attribute wins; null when none matches.
    /// </summary>
    public Node5 GetAttributeValue(string attributeName)
    {
        foreach (MarkupNode.NodeAttribute attribute in attributes)
        {
            if (attributeName == attribute.GetName())
            {
                return attribute.GetValue();
            }
        }
        return null;
    }

    public bool HasAttributes()
    {
        return attributes.Count != 0;
    }

    public IEnumerable<Node5> GetAttributeValues()
    {
        List<Node5> result = new List<Node5>(attributes.Count);
        foreach (MarkupNode.NodeAttribute attribute in attributes)
        {
            result.Add(attribute.GetValue());
        }
        return result;
    }

    public Node5 GetFirstAttributeValue()
    {
        if (attributes.Count == 0)
        {
            return null;
        }
        return attributes[0].GetValue();
    }

    /// <summary>
    /// After disposal the attribute list is null, so any further attribute call throws.
    /// </summary>
    public void Dispose()
    {
        if (children != null)
        {
            children.Clear();
            children = null;
        }
        if (attributes != null)
        {
            attributes.Clear();
            attributes = null;
        }
        value = null;
        provider = null;
    }

    public sealed class NodeAttribute
    {
        private string name;
        private Node5 value;

        public NodeAttribute(string name, Node5 value)
        {
            this.name = name;
            this.value = value;
        }

        public string GetName()
        {
            return name;
        }

        public Node5 GetValue()
        {
            return value;
        }
    }
}

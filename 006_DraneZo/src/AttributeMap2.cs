/// <summary>
/// Exposes an element's attributes to scripts as a DOM NamedNodeMap, reading everything through the
/// wrapped element on each call. Length and the integer indexer use the element's fgss segment
/// list. Name lookups, namespace lookups and sets are passed straight to element methods. Both
/// removals check fgqz, find an index and remove through fgso. GetNames yields each distinct
/// attribute key once, in first-seen order.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("NamedNodeMap")]
[Priority(PriorityLevel.High)]
internal sealed class AttributeMap2 : BrushBase4
{
    /// <summary>
    /// This is the map's only state, and every member reads the element's current attributes, so
    /// changes made through the element show up here without any refresh.
    /// </summary>
    private readonly Element6 element;

    internal AttributeMap2(Element6 element)
    {
        this.element = element;
    }

    [DomName("length")]
    public int Length
    {
        get
        {
            PathSegments segments = element.fgss();
            // A null segment list from fgss counts as zero attributes, which also puts every index
            // out of range.
            if (segments == null)
            {
                return 0;
            }
            return segments.GetCount();
        }
    }

    [DomName("item")]
    public AttributeNode2 this[int index]
    {
        get
        {
            // Any index below zero or at or past Length returns null.
            if (index < 0 || index >= Length)
            {
                return null;
            }
            // Reaching here means 0 <= index < Length, so Length was at least 1 and fgss did not
            // return null.
            awt segment = element.fgss().GetSegment(index);
            return Element6.fgsk(element, segment.amts());
        }
    }

    public AttributeNode2 this[string name]
    {
        get
        {
            return GetNamedItem(name);
        }
    }

    [nps]
    [DomName("getNamedItem")]
    public AttributeNode2 GetNamedItem(string name)
    {
        return element.fgrj(name);
    }

    [DomName("getNamedItemNS")]
    public AttributeNode2 GetNamedItemNS(string namespaceUri, string localName)
    {
        return element.fgrm(namespaceUri, localName);
    }

    [DomName("setNamedItem")]
    public AttributeNode2 SetNamedItem(AttributeNode2 node)
    {
        return element.fgrk(node);
    }

    [DomName("setNamedItemNS")]
    public AttributeNode2 SetNamedItemNS(AttributeNode2 node)
    {
        return element.fgrn(node);
    }

    [DomName("removeNamedItem")]
    public AttributeNode2 RemoveNamedItem(string name)
    {
        // Removal raises the same error whether fgqz reports false or no attribute matches the
        // name.
        if (!element.fgqz())
        {
            ErrorHelper.ThrowErrorCode8();
        }
        AttributeKey3 key = element.gnjq.gwuy.gqyu().buty(name);
        int index = Element6.fgsc(element, key);
        if (index == -1)
        {
            ErrorHelper.ThrowErrorCode8();
        }
        return Element6.fgso(element, index);
    }

    [DomName("removeNamedItemNS")]
    public AttributeNode2 RemoveNamedItemNS(string namespaceUri, string localName)
    {
        if (!element.fgqz())
        {
            ErrorHelper.ThrowErrorCode8();
        }
        int index = Element6.fgse(element, namespaceUri, localName);
        if (index == -1)
        {
            ErrorHelper.ThrowErrorCode8();
        }
        return Element6.fgso(element, index);
    }

    internal System.Collections.Generic.IEnumerable<string> GetNames()
    {
        PathSegments segments = element.fgss();
        int count = segments == null ? 0 : segments.GetCount();
        // When cuer is true, any segment whose feyd key differs from its Fourth key is skipped
        // entirely.
        bool useAlternateKey = AttributeAccessor.cuer(element);
        var list = new System.Collections.Generic.List<AttributeKey3>();

        for (int i = 0; i < count; i++)
        {
            ResolvedName resolvedName = segments.GetSegment(i).amts().cace();
            AttributeKey3 key = resolvedName.Fourth;
            if (useAlternateKey)
            {
                AttributeKey3 alternateKey = resolvedName.feyd;
                if (!alternateKey.Equals(key))
                {
                    continue;
                }
                key = alternateKey;
            }
            // This linear duplicate check keeps first-seen order: keys A, B, A give A, B.
            if (!list.Contains(key))
            {
                list.Add(key);
            }
        }

        // Select is deferred, so coau runs on each key only when the returned sequence is
        // enumerated.
        return System.Linq.Enumerable.Select(list, delegate(AttributeKey3 k)
        {
            return k.coau();
        });
    }
}

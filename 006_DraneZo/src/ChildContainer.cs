/*
 * Holds the state of one child node: its parent, several text-range links, an anchor, and lists of
 * names, items, tags, child parts and pending handlers. Each link setter and `SetAnchor` register
 * this container on the object passed in through `SetStyle`, so those objects can find their
 * container again. Handlers collect in a lazily created list until `SetPendingHandlers` lays each
 * one out and drops the list. `ResolveRoot` reaches the session options through the parent's
 * target, so it needs a non-null parent.
 */
using System.Collections;

internal sealed class ChildContainer
{
    private TextRangeProperty primaryLink;

    private TargetHolder3 parent;

    private TextRangeProperty secondaryLink;

    private SegmentAllocator anchor;

    private TextRangeProperty tertiaryLink;

    private ArrayList pendingHandlers;

    public string label;

    private int kind;

    private ArrayList names = new ArrayList();

    public ArrayList items = new ArrayList();

    private RoutingStep metadata;

    private ArrayList tags;

    public int position;

    private TextRangeProperty extraLink;

    private int number;

    private ArrayList children;

    /// <summary>
    /// Only `children` is created here; `names` and `items` come from their field initializers,
    /// while `pendingHandlers` and `tags` stay null until they are set.
    /// </summary>
    public ChildContainer(TargetHolder3 parent, int kind, int number)
    {
        this.parent = parent;
        this.kind = kind;
        this.number = number;
        children = new ArrayList();
    }

    public void AddName(string name)
    {
        names.Add((object)name);
    }

    public TextRangeProperty GetPrimaryLink()
    {
        return primaryLink;
    }

    public TargetHolder3 GetParent()
    {
        return parent;
    }

    public TextRangeProperty GetSecondaryLink()
    {
        return secondaryLink;
    }

    public SegmentAllocator GetAnchor()
    {
        return anchor;
    }

    public TextRangeProperty GetTertiaryLink()
    {
        return tertiaryLink;
    }

    public ArrayList GetTags()
    {
        return tags;
    }

    public string GetLabel()
    {
        return label;
    }

    public int GetKind()
    {
        return kind;
    }

    public ArrayList GetItems()
    {
        return items;
    }

    /// <summary>
    /// The value must not be null: `SetStyle` is called on it right away and would throw
    /// `NullReferenceException`. The other link setters behave the same way.
    /// </summary>
    public void SetPrimaryLink(TextRangeProperty value)
    {
        primaryLink = value;
        value.SetStyle(this);
    }

    public void SetSecondaryLink(TextRangeProperty value)
    {
        secondaryLink = value;
        value.SetStyle(this);
    }

    /// <summary>
    /// Registers this container on the allocator and on each of its items, header and reserve
    /// regions, so all four point back here; none of them may be null.
    /// </summary>
    public void SetAnchor(SegmentAllocator value)
    {
        anchor = value;
        value.SetStyle(this);
        value.GetItemsRegion().SetStyle(this);
        value.GetHeaderRegion().SetStyle(this);
        value.GetReserveRegion().SetStyle(this);
    }

    public void SetTertiaryLink(TextRangeProperty value)
    {
        tertiaryLink = value;
        value.SetStyle(this);
    }

    public void AddItem(ItemTrack item)
    {
        items.Add((object)item);
    }

    /// <summary>
    /// Creates the list on first use, so `GetPendingHandlers` returns null until a handler is
    /// added.
    /// </summary>
    public void AddPendingHandler(SignatureWidget handler)
    {
        pendingHandlers ??= new ArrayList();

        pendingHandlers.Add((object)handler);
    }

    public void SetExtraLink(TextRangeProperty value)
    {
        extraLink = value;
        value.SetStyle(this);
    }

    public ArrayList GetChildren()
    {
        return children;
    }

    public void AddChild(DocumentPart2 part)
    {
        children.Add((object)part);
    }

    public void RemoveChild(DocumentPart2 part)
    {
        children.Remove((object)part);
    }

    public int GetPosition()
    {
        return position;
    }

    public RoutingStep GetMetadata()
    {
        return metadata;
    }

    public ArrayList GetPendingHandlers()
    {
        return pendingHandlers;
    }

    public TextRangeProperty GetExtraLink()
    {
        return extraLink;
    }

    public int GetNumber()
    {
        return number;
    }

    public bool HasItems()
    {
        return items.Count > -1;
    }

    public void SetTags(ArrayList value)
    {
        tags = value;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public void SetPosition(int value)
    {
        position = value;
    }

    public void SetMetadata(RoutingStep value)
    {
        metadata = value;
    }

    /// <summary>
    /// Each handler in the list is laid out against this container with a null third argument, and
    /// then the field is cleared. A non-null list is therefore consumed rather than kept, and a
    /// later `AddPendingHandler` starts a fresh list. Passing null just clears the field.
    /// </summary>
    public void SetPendingHandlers(ArrayList value)
    {
        pendingHandlers = value;
        if (pendingHandlers != null)
        {
            for (int i = 0; i < pendingHandlers.Count; i++)
            {
                SignatureWidget handler = (SignatureWidget)pendingHandlers[i];
                FrameLayoutPass.TryLayoutLine(this, handler, null);
            }
            pendingHandlers = null;
        }
    }

    public SessionOptions ResolveRoot()
    {
        return parent.GetTarget();
    }
}

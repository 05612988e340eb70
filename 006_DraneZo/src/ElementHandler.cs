/// <summary>
/// Holds five ObjectKind4 slots, an Alignment and a TextEncoding2 context, and finds the nearest
/// ILayoutSource up a node's parent chain. Construction first hands the new handler to the given
/// Alignment's Apply and does not store that Alignment; style is set only through SetOwner.
/// </summary>
internal sealed class ElementHandler : IInputHandler, ILayoutSource
{
    private ObjectKind4							left;
    private ObjectKind4							right;
    private ObjectKind4							top;
    private ObjectKind4							bottom;
    private ObjectKind4							border;
    private Alignment							style;
    private TextEncoding2							context;

    public ElementHandler(Alignment alignment) 
    {
        Attach(alignment);
    }
    /// <summary>
    /// Attach runs before context is assigned, so any code reached from Apply sees GetRoot return
    /// null.
    /// </summary>
    public ElementHandler(Alignment alignment, TextEncoding2 context) 
    {
        Attach(alignment);
        this.context = context;
    }

    public TextEncoding2 GetRoot()
    {
        return this.context;
    }

    public void SetContext(TextEncoding2 value)
    {
        this.context = value;
    }

    public ObjectKind4 GetLeft()
    {
        return this.left;
    }

    /// <summary>
    /// The numbered setters map by position: the first writes left, the second right, the third
    /// top, the fourth bottom and the fifth border.
    /// </summary>
    public void SetFirstSlot(ObjectKind4 value)
    {
        this.left = value;
    }

    public ObjectKind4 GetRight()
    {
        return this.right;
    }

    public void SetSecondSlot(ObjectKind4 value)
    {
        this.right = value;
    }

    public ObjectKind4 GetTop()
    {
        return this.top;
    }

    public void SetThirdSlot(ObjectKind4 value)
    {
        this.top = value;
    }

    public ObjectKind4 GetBottom()
    {
        return this.bottom;
    }

    public void SetFourthSlot(ObjectKind4 value)
    {
        this.bottom = value;
    }

    public ObjectKind4 GetBorder()
    {
        return this.border;
    }

    public void SetFifthSlot(ObjectKind4 value)
    {
        this.border = value;
    }

    public Alignment GetStyle()
    {
        return this.style;
    }

    public void SetOwner(Alignment alignment)
    {
        this.style = alignment;
    }

    public void Attach(Alignment alignment)
    {
        alignment.Apply(this);
    }

    /// <summary>
    /// Checks start itself first, then each ancestor through GetParent. Returns null when start is
    /// null or when no node on the chain implements ILayoutSource.
    /// </summary>
    public static ILayoutSource FindInChain(Node10 start)
    {
        Node10 node = start;
        while (node != null)
        {
            if (node is ILayoutSource)
            {
                return (ILayoutSource)node;
            }
            node = node.GetParent();
        }
        return null;
    }
}

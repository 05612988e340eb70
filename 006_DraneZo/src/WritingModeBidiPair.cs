/// <summary>
/// Holds four sides, an origin, an EdgeKind and a UnicodeBidiConverter, and lets an EdgeKind fill
/// an instance by writing into it. FindHostAncestor walks up a context chain to the nearest box
/// model.
/// </summary>
internal sealed class WritingModeBidiPair : IElementStyleSetter, IBoxModel
{
    private ContentKind4 top;

    private ContentKind4 right;

    private ContentKind4 bottom;

    private ContentKind4 left;

    private ContentKind4 origin;

    private EdgeKind fonts;

    private UnicodeBidiConverter size;

    public WritingModeBidiPair(EdgeKind edge)
    {
        SetPadding(edge);
    }

    /// <summary>
    /// The converter is stored after SetPadding, so it replaces any converter set while the edge
    /// wrote into this instance.
    /// </summary>
    public WritingModeBidiPair(EdgeKind edge, UnicodeBidiConverter converter)
    {
        SetPadding(edge);
        size = converter;
    }

    public UnicodeBidiConverter GetSize()
    {
        return size;
    }

    public void ApplyStyle(UnicodeBidiConverter converter)
    {
        size = converter;
    }

    public ContentKind4 GetTop()
    {
        return top;
    }

    public void SetLeft(ContentKind4 value)
    {
        top = value;
    }

    public ContentKind4 GetRight()
    {
        return right;
    }

    public void SetTop(ContentKind4 value)
    {
        right = value;
    }

    public ContentKind4 GetBottom()
    {
        return bottom;
    }

    public void SetRight(ContentKind4 value)
    {
        bottom = value;
    }

    public ContentKind4 GetLeft()
    {
        return left;
    }

    public void AssignLeft(ContentKind4 value)
    {
        left = value;
    }

    public ContentKind4 GetOrigin()
    {
        return origin;
    }

    public void SetMargin(ContentKind4 value)
    {
        origin = value;
    }

    public EdgeKind GetFonts()
    {
        return fonts;
    }

    public void SetBorder(EdgeKind value)
    {
        fonts = value;
    }

    /// <summary>
    /// Hands this instance to edge.WriteTo, so what ends up in the fields depends on that EdgeKind.
    /// </summary>
    public void SetPadding(EdgeKind edge)
    {
        edge.WriteTo(this);
    }

    /// <summary>
    /// Returns the starting context itself when it is an IBoxModel; otherwise it follows bpch until
    /// one is found. Null means there is none in the chain, which includes a null starting context.
    /// </summary>
    public static IBoxModel FindHostAncestor(Context context)
    {
        Context current = context;
        while (current != null)
        {
            if (current is IBoxModel)
            {
                return (IBoxModel)current;
            }
            current = current.bpch();
        }
        return null;
    }
}

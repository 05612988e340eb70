internal sealed partial class CompositeSource : ImageSource, ICompositeImageSource
{
    /// <summary>
    /// Makes this source the parent of every child; a null entry in children throws
    /// NullReferenceException at SetParent.
    /// </summary>
    public CompositeSource(ImageSource[] children, bool ownsChildren)
    {
        this.children = children;
        this.ownsChildren = ownsChildren;
        foreach (ImageSource child in children)
        {
            child.SetParent(this);
        }
    }

    public override int OffsetX
    {
        get { return 0; }
    }

    public override int OffsetY
    {
        get { return 0; }
    }

    public int GetCount()
    {
        return children.Length;
    }

    public ImageSource[] GetChildren()
    {
        return children;
    }

    /// <summary>
    /// A composite is its own root.
    /// </summary>
    public ImageSource Root
    {
        get { return this; }
    }

    public SourceOwner GetOwner()
    {
        return owner;
    }

    public void SetOwner(SourceOwner value)
    {
        owner = value;
    }

    /// <summary>
    /// Releases the base resources first, then handles each child that is neither null nor already
    /// disposed: owned children are disposed, and the others are only detached from this parent.
    /// </summary>
    protected override void ReleaseResources()
    {
        base.ReleaseResources();
        for (int i = 0; i < children.Length; i++)
        {
            ImageSource child = children[i];
            if (child != null && !child.IsDisposed())
            {
                if (ownsChildren)
                {
                    child.Dispose();
                }
                else
                {
                    child.SetParent(null);
                }
            }
        }
    }
}

/*
 * Holds the region and tile layout for a paint element, creating a TransformMatrix region on first
 * read.
 */
using System;

internal abstract partial class ElementBase7 : PaintBase, IDocumentState, IPaint, IDisposable
{
    private IPathBuilder4 region;

    private TileMode layout;

    [System.Runtime.CompilerServices.SpecialName]
    public IPathBuilder4 GetRegion()
    {
        if (region == null)
        {
            // Created lazily, so after SetRegion(null) the next read makes a new TransformMatrix
            // instead of returning null.
            region = new TransformMatrix();
        }

        return region;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetRegion(IPathBuilder4 value)
    {
        region = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public TileMode GetLayout()
    {
        return layout;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetLayout(TileMode value)
    {
        layout = value;
    }

    /// <summary>
    /// Runs the constructor that takes only the fill kind, then sets the layout; elements built any
    /// other way keep the default TileMode until SetLayout is called.
    /// </summary>
    protected ElementBase7(TileMode tileMode, FillKind fillKind)
        : this(fillKind)
    {
        SetLayout(tileMode);
    }
}

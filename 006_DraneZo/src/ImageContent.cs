using System.Collections.Generic;
using DraneZo;

/// <summary>
/// Represent the <see cref="XImage" /> layer.
/// </summary>
internal sealed class ImageContent : XObjectOperatorBase, IImageSource3, IDocumentNode4, IContentOperator, IMaskable, ICollectionItem, INodeContainer
{
    /// <summary>
    /// Style of the associated image.
    /// </summary>
    public override IChannelState GetStyle()
    {
        // Returns null when no image is attached instead of throwing.
        if (this.GetImage() != null)
        {
            return this.GetImage().hmvb();
        }

        return null;
    }

    /// <summary>
    /// Always null for this kind of layer.
    /// </summary>
    public override Resources GetResources() => null;

    /// <summary>
    /// Reference to the associated image.
    /// </summary>
    public XImage GetImage()
    {
        return aibn;
    }

    public override bool IsInline()
    {
        return false;
    }

    public override bool __n31cefff659bed4095b98d814()
    {
        return false;
    }

    public override bool IsDeprecated()
    {
        return true;
    }

    public override bool IsClosed()
    {
        return true;
    }

    /// <summary>
    /// Returns a new list each call, holding only this operator, so callers treat the layer as a
    /// single leaf.
    /// </summary>
    public override List<IContentOperator> GetChildren()
    {
        var list = new List<IContentOperator>();
        list.Add(this);
        return list;
    }
}

/*
 * Adds a slide shape for an image part. When a primary placeholder exists, the shape is cloned, as
 * IAutoShape for plain shapes. Otherwise a shape is added with an image looked up in the image
 * cache.
 */
using System;
using Aspose.Slides;

internal sealed class ImagePartRenderer : ShapeFactoryBase, ISlideTextBinder
{
    public ImagePartRenderer(ShapeBase2 shape, NodeWrapper node) : base(shape, node)
    {
    }

    private IPPImage GetCachedImage()
    {
        ImageElement2 image = GetShape().FindChild<ImageElement2>(1);
        if (image == null)
        {
            return null;
        }

        string fileName = System.IO.Path.GetFileName(image.GetSource());
        if (string.IsNullOrEmpty(fileName))
        {
            return null;
        }

        int offset = fileName.IndexOf(StringResolver.Resolve(-1069181977), StringComparison.Ordinal);
        // The key starts six characters past the resolved marker, or is the whole name when the
        // marker is absent. For example, a marker found at index 2 gives the text from index 8.
        string key = offset == -1 ? fileName : fileName.Substring(offset + 6);
        if (string.IsNullOrEmpty(key) || !GetImageCache().ContainsKey(key))
        {
            return null;
        }

        return GetImageCache()[key];
    }

    public void BindText(ISlideComponent component, ITextFrame textFrame = null)
    {
        if (HasPrimaryPlaceholder())
        {
            if (IsPlainShape())
            {
                ShapeFactoryBase.AddClonedShape<IAutoShape>(this);
                return;
            }

            ShapeFactoryBase.AddClonedShape(this);
            return;
        }

        ShapeFactoryBase.AddShapeWithImage(this, GetCachedImage());
    }
}

/*
 * Wraps the entry at a given index of a font collection as a pnj source. The constructor stores
 * the collection and index, takes its starting dimensions from the collection, and registers a
 * FaceLoader for the same entry. SetDimensions can replace the stored height and width later, and
 * loading from a stream always throws.
 */
using System;


internal sealed partial class ImageFrameSource : pnj
{
    public ImageFrameSource(FontCollection a, int b)
    {
        this.source = a;
        this.index = b;
        width = a.Height();
        height = a.Width();
        bxvl(new FaceLoader(this.source, this.index));
    }

    public int GetIndex()
    {
        return this.index;
    }

    public CollectionHeader GetSource()
    {
        return this.source.GetHeader();
    }

    public override int Height()
    {
        return this.height;
    }

    public override int Width()
    {
        return this.width;
    }

    public override int Depth()
    {
        return this.depth;
    }

    protected override void SetDimensions(int a, int b)
    {
        this.height = a;
        this.width = b;
    }

    protected override void LoadFromStream(System.IO.Stream a)
    {
            throw new NotImplementedException("writeStream is not implemented.");
    }
}

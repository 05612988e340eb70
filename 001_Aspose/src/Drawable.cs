/*
 * Abstract base for images that keep raw pixel bytes, optional alpha bytes and an optional
 * palette; subclasses fill these, and the getters return them without copying.
 */
using System.Drawing;

abstract class Drawable
{
    protected byte[] imageData;
    protected byte[] alphaData;
    protected Color[] palette;

    internal abstract System.Drawing.Image GetImage();

    internal abstract int GetWidth();

    internal abstract int GetHeight();

    [BoolFlag(true)]
    internal abstract int BitsPerPixel { get; }

    internal abstract guy GetFormat();

    internal abstract bool IsIndexed();

    internal abstract bool HasAlpha();

    protected Drawable()
    {
    }

    /// <summary>
    /// Callers receive the same array, so any write to it changes this object.
    /// </summary>
    internal byte[] GetImageData()
    {
        return this.imageData;
    }

    internal byte[] GetAlphaData()
    {
        return this.alphaData;
    }

    internal Color[] GetPalette()
    {
        return this.palette;
    }

    internal virtual void Reset()
    {
    }

    internal void SetTransparentColor(Color color)
    {
    }
}

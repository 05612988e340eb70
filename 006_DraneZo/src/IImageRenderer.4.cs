/*
 * Image renderer that also reports an index and a type through IElementMeta. CanRender tests an
 * image against a context store, and Render draws the image into a rectangle.
 */
using System.Drawing;

internal interface IImageRenderer : IElementMeta
    {
        bool CanRender(IContextStore store, Image image);

        void Render(IContextStore store, Image image, Rectangle bounds);
    }

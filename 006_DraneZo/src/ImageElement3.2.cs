/*
 * Places an image inside the margins given to the constructor: the bounds add the four margin
 * sides to the image size, and the single part is an ImageElement5 offset by the left and top
 * margins.
 */
using System.Drawing;

internal sealed class ImageElement3 : AnnotationBase {
    private readonly Image image;
    private ImageElement5 anchor;

    public ImageElement3(Image image, Margins3 margins) {
        this.image = image;
        this.__n6a817dc6fe3b01cf90387b01(margins);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Drawing.SizeF GetBoundsSize() {
        // A 100x50 image with every side of __n51784e81864992371bdb898e() at 5 gives 110x60.
        return new System.Drawing.SizeF(this.image.Size.Width + this.__n51784e81864992371bdb898e().Left + this.__n51784e81864992371bdb898e().Right, this.image.Size.Height + this.__n51784e81864992371bdb898e().Top + this.__n51784e81864992371bdb898e().Bottom);
    }

    public override Element4[] GetParts() {
        return new Element4[] { this.GetAnchor() };
    }

    /// <summary>
    /// Built on first call and cached, so later changes to the point from
    /// __nd00b7dcdcb04c8b0f5e35774() or to the margins do not move an existing anchor.
    /// </summary>
    public ImageElement5 GetAnchor() {
        if (this.anchor == null) {
            this.anchor = new ImageElement5(new System.Drawing.PointF(this.__nd00b7dcdcb04c8b0f5e35774().X + this.__n51784e81864992371bdb898e().Left, this.__nd00b7dcdcb04c8b0f5e35774().Y + this.__n51784e81864992371bdb898e().Top), (System.Drawing.SizeF)this.image.Size, (System.Drawing.Image)this.image);
        }

        return this.anchor;
    }
}

/*
 * Layout container with a fixed size that passes only the width to the base constructor; Clone
 * builds a new one with the same size, padding and style set and adds each of this one's children
 * to it.
 */
#nullable disable
using System;
using System.Drawing;

internal sealed class SizedItem2 : LayoutContainer, ICloneable
{
    private readonly SizeF size;

    public SizedItem2(SizeF size, Orientation2 state, TableBuilder2 captionType)
      : base(size.Width, state, captionType)
    {
      this.size = size;
    }

    public override SizeF GetSize() => this.size;

    public object Clone()
    {
      SizedItem2 clone = new SizedItem2(this.GetSize(), this.GetPadding(), this.styleSet);
      foreach (DrawableElement child in this)
        clone.AddChild(child);
      return clone;
    }
}

/*
 * Sets a pen's end cap from this style's ToLineCap() value, and clones by copying into a new
 * instance through CopyTo.
 */
using System;
using System.Collections.Generic;


internal sealed class WriterNode : LineStyle2
{

    public override void Apply(PenSettings settings)
    {
        settings.SetEndCap(this.ToLineCap());
    }

    public override LineStyle2 Clone()
    {
        var clone = new WriterNode();
        this.CopyTo(clone);
        return clone;
    }
}

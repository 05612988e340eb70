/*
 * A box provider that stores a full SizeF and returns it from Size. Clone builds a new instance
 * with the same size, margins and context, then adds each contained column to it in enumeration
 * order.
 */
using System;

#pragma warning disable 1591

internal sealed class SizedCollection : BoxProvider, ICloneable
{
    private readonly System.Drawing.SizeF size;

    /// <summary>
    /// The base constructor receives only the width, so the field keeps the full size for Size.
    /// </summary>
    public SizedCollection(System.Drawing.SizeF size, Margins3 margins, MeasureContext context) : base(size.Width, margins, context)
    {
        this.size = size;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Drawing.SizeF Size()
    {
        return size;
    }

    public object Clone()
    {
        var level = new SizedCollection(Size(), __n51784e81864992371bdb898e(), eidn);

        foreach (AnnotationBase column in this)
        {
            level.__n27d06570e5df068bbc4c89af(column);
        }
        return level;
    }
}

/*
 * A cloneable transform that can be duplicated, translated and applied to a yas target.
 */
using System;

internal interface IAffineTransform : System.ICloneable
{
    IAffineTransform Duplicate();
    void Translate(double x, double y);
    void Apply(yas target);
}

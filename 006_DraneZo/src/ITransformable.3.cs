/*
 * Redeclares Clone with new so that it returns ITransformable rather than object.
 */
using System;

internal interface ITransformable : ICloneable
{
    new ITransformable Clone();
    void Translate(double dx, double dy);
    void Transform(TransformMatrix matrix);
}

/*
 * Declares a cloneable shape that copies itself and moves by offset or matrix.
 */
using System;

internal interface ICloneableShape : ICloneable
{
    ICloneableShape Copy();
    void Translate(double dx, double dy);
    void ApplyTransform(TransformMatrix matrix);
}

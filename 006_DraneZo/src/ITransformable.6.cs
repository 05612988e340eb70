/*
 * Cloneable item that can duplicate itself, translate by x and y, and apply a matrix.
 */
using System;

internal interface ITransformable : ICloneable
{
    ITransformable Duplicate();
    void Translate(double x, double y);
    void ApplyMatrix(IPoint matrix);
}

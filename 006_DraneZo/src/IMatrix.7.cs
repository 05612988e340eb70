/*
 * Declares a matrix with translation, multiplication by an swg, and a typed Clone alongside
 * ICloneable's object-returning one.
 */
using System;

internal interface IMatrix : ICloneable
{
    IMatrix Clone();
    void Translate(double x, double y);
    void Multiply(swg other);
}

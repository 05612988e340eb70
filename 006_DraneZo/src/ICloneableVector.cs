/*
 * Cloneable object that also copies itself typed and moves by offset or affine matrix.
 */
using System;
internal interface ICloneableVector : ICloneable
{
ICloneableVector Copy();
void Translate(double dx, double dy);
void Transform(AffineMatrix6 matrix);
}

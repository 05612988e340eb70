/*
 * Point-like shape that can be copied, shifted by horizontal and vertical offsets, or run through
 * a PointTransformer. It also inherits ICloneable.Clone.
 */
using System;

internal interface ICloneableShape : ICloneable
{
	ICloneableShape CopyPoint();

	void Offset(double hOffset, double vOffset);

	void ApplyTransform(PointTransformer transformer);
}

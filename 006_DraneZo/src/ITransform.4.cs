/*
 * Cloneable transform contract that adds a typed clone, translation, and concatenation with a
 * Matrix2.
 */
using System;

internal interface ITransform : ICloneable
{
	ITransform CloneTransform();

	void Translate(double x, double y);

	void Concatenate(Matrix2 matrix);
}

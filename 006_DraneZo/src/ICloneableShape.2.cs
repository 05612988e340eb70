/*
 * Cloneable shape that also supports typed copy, translation and matrix multiplication.
 */
using System;

internal interface ICloneableShape : ICloneable
{
	ICloneableShape Copy();

	void Translate(double xStep, double yStep);

	void Multiply(MatrixData parameters);
}

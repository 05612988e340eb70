/*
 * Pops an angle in degrees and pushes its cosine.
 */
using System;

internal sealed class CosineOperation : ValueValidator2
{
	public override void Accept(OperandStack a)
	{
		// Dividing by 180/π converts degrees to radians, so 90 becomes π/2.
		double num = Math.Cos(a.Pop() / 57.295779513082323);
		a.Push(num);
	}
}

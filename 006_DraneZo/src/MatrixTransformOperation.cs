/*
 * Stack operation that reads six floats from the top operand and builds a System.Drawing affine
 * matrix from them. The matrix is passed on through the stack, and the constructor sets ValueList3
 * as its one operand type.
 */
using System.Linq;
using System;

[Serializable]
internal sealed class MatrixTransformOperation : CommandBase4
{
	private bool initialized = false;

	public MatrixTransformOperation()
	{
		if (!initialized)
		{
			InitializeOperandTypes();
			initialized = true;
		}
	}

	public override string GetMatrixOperationName()
	{
		return StringTable5.Lookup(-844234422);
	}

	private void InitializeOperandTypes()
	{
		coxn = new Type[]
		{
			typeof(ValueList3)
		};
	}

	public override bool ApplyTransform(EvalStack stack)
	{
		float[] array = stack.PeekAsOperation().ToFloatArray();
		// The values map in order to m11, m12, m21, m22, dx and dy. An array shorter than six
		// throws IndexOutOfRangeException.
		System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix(array[0], array[1], array[2], array[3], array[4], array[5]);
		stack.__n9ceaa4ac80af10b144b7e2f3().__n4528e7974c5e8696ac35ced3(m);
		return true;
	}
}

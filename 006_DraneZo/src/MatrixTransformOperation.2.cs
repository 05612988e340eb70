/*
 * Builds a GDI+ matrix from six floats read from the container; when it is invertible, the
 * inverse's elements go into the container's target, which is then passed back, and otherwise the
 * container goes to a fallback.
 */
using System;
using System.Drawing.Drawing2D;

[Serializable]
internal sealed class MatrixTransformOperation : OperationBase
{
	private bool initialized;

	public MatrixTransformOperation()
	{
		if (!initialized)
		{
			InitializeOperandTypes();
			initialized = true;
		}
	}

	public override string GetOperationName()
	{
		return StringTable2.GetString2(2121797417);
	}

	private void InitializeOperandTypes()
	{
		base.cjtf = new Type[2]
		{
			typeof(TransformSource),
			typeof(TransformTarget)
		};
	}

	public override bool Execute(Container container)
	{
		TransformTarget target = container.__n86ddccbfde00892971229fc4();
		float[] array = container.__n14fe23617208de3485220ab1().__n880b94bd245b03ee5afa7e54();
		// The array needs at least six elements, taken in order as m11, m12, m21, m22, dx and dy.
		Matrix matrix = new Matrix(array[0], array[1], array[2], array[3], array[4], array[5]);
		if (matrix.IsInvertible)
		{
			Matrix inverse = matrix.Clone();
			// Invert works in place, so it runs on the clone.
			inverse.Invert();
			target.__n348a88a3c908ae23c22682ea(inverse.Elements);
			inverse.Dispose();
			container.__n5584a52501c5e8b4cd83ff9a(target);
		}
		else
		{
			Item.ajqe(container, new SingularMatrixFallback());
		}
		// The matrix is disposed on both branches, and the method returns true either way.
		matrix.Dispose();
		return true;
	}
}

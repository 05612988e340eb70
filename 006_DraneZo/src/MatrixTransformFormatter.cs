/*
 * Multiplies two six-element affine matrices taken from the evaluation stack and pushes the
 * product into a supplied array node.
 */
using System;
using System.Drawing.Drawing2D;

[Serializable]
internal sealed class MatrixTransformFormatter : CommandBase4
{
	private bool initialized;

	public MatrixTransformFormatter()
	{
		if (!initialized)
		{
			InitializeOperandTypes();
			initialized = true;
		}
	}

	public override string GetKey()
	{
		return StringTable5.Lookup(-845033201);
	}

	private void InitializeOperandTypes()
	{
		coxn = new Type[3]
		{
			typeof(ValueList3),
			typeof(ValueList3),
			typeof(ArrayNode)
		};
	}

	public override bool ReadWriteMatrix(EvalStack a)
	{
		// Takes the result node first and then the two operands. Each operand needs at least six
		// floats, or the indexing below throws.
		ArrayNode result = a.PeekAsDelegateValue();
		ValueList3 first = a.PeekAsOperation();
		ValueList3 second = a.PeekAsOperation();
		float[] array = first.ToFloatArray();
		Matrix matrix = new Matrix(array[0], array[1], array[2], array[3], array[4], array[5]);
		array = second.ToFloatArray();
		Matrix other = new Matrix(array[0], array[1], array[2], array[3], array[4], array[5]);
		// System.Drawing prepends by default, so the product is other times matrix.
		matrix.Multiply(other);
		other.Dispose();
		result.Set(matrix.Elements);
		matrix.Dispose();
		a.Push(result);
		return true;
	}
}

/*
 * Stack command that takes one array operand and writes an identity transform into it, then pushes
 * that array.
 */
using System;

[Serializable]
internal sealed class MatrixTransformOperation2 : CommandBase4
{
	private bool initialized;

	public MatrixTransformOperation2()
	{
		if (!initialized)
		{
			InitializeOperandTypes();
			initialized = true;
		}
	}

	public override string GetLabel()
	{
		return StringTable5.Lookup(-845030129);
	}

	private void InitializeOperandTypes()
	{
		OperandTypes = new Type[1] { typeof(ArrayNode) };
	}

	public override bool ApplyTransform(EvalStack stack)
	{
		ArrayNode matrix = stack.PeekAsDelegateValue();
		// The values 1,0,0,1,0,0 form the identity in the six-element affine layout, and the array
		// is overwritten in place.
		matrix.Set(new double[6] { 1.0, 0.0, 0.0, 1.0, 0.0, 0.0 });
		stack.Push(matrix);
		return true;
	}
}

/*
 * Inverts an affine matrix built from the first six floats on the stack and writes the inverse
 * into the array node, then pushes it. A matrix with no inverse reports a FormatError instead.
 */
using System;
using System.Drawing.Drawing2D;

[Serializable]
internal sealed class MatrixTransformWriter : CommandBase4
{
	private bool isInitialized;

	public MatrixTransformWriter()
	{
		// isInitialized is always false in a new instance, so Init always runs.
		if (!isInitialized)
		{
			Init();
			isInitialized = true;
		}
	}

	public override string GetName()
	{
		return StringTable5.Lookup(-845025624);
	}

	private void Init()
	{
		contentTypes = new Type[]
		{
			typeof(ValueList3),
			typeof(ArrayNode)
		};
	}

	public override bool Apply(EvalStack stack)
	{
		ArrayNode target = stack.PeekAsDelegateValue();
		float[] values = stack.PeekAsOperation().ToFloatArray();
		Matrix matrix = new Matrix(values[0], values[1], values[2], values[3], values[4], values[5]);
		if (matrix.IsInvertible)
		{
			Matrix inverse = matrix.Clone();
			inverse.Invert();
			target.Set(inverse.Elements);
			inverse.Dispose();
			stack.Push(target);
		}
		else
		{
			DocumentItem.ReportError(stack, new FormatError());
		}

		matrix.Dispose();
		return true;
	}
}

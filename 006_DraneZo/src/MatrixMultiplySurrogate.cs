/*
 * Multiplies two 2D affine matrices given as float arrays and stores the product in a result
 * operand. Process gets the result operand and both arrays from the ExecutionContext, then builds
 * a System.Drawing Matrix from the first six floats of each. It multiplies them, copies the six
 * product elements into the result and pushes it back.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

/// <summary>
/// Operator that multiplies two matrices into a result operand.
/// </summary>
[Serializable]
internal sealed class MatrixMultiplySurrogate : ComponentRegistry
{
	private bool initialized = false;
	public MatrixMultiplySurrogate()
	{
		bool needsInit = !initialized;
		if (needsInit)
		{
			InitializeAllowedTypes();
			initialized = true;
		}
	}
	public MatrixMultiplySurrogate(SerializationInfo info, StreamingContext context)
	{
	}
	public override string GetKindName()
	{
		return StringDecoder2.DecodeString(1580236682);
	}
	private void InitializeAllowedTypes()
	{
		// Expected operands: two ArrayNode matrices and the PayloadNode2 that receives the
		// product.
		allowedTypes = new Type[]{typeof(ArrayNode), typeof(ArrayNode), typeof(PayloadNode2)};
	}
	public override bool Process(ExecutionContext context)
	{
		PayloadNode2 result = context.PeekOpn();
		ArrayNode first = context.PeekAnb();
		ArrayNode second = context.PeekAnb();
		float[] values = first.ToFloatArray();
		// Each array needs at least six floats, read in the order m11, m12, m21, m22, dx, dy.
		Matrix matrix = new Matrix(values[0], values[1], values[2], values[3], values[4], values[5]);
		values = second.ToFloatArray();
	    Matrix other = new Matrix(
                values[0], values[1], values[2], 
		    values[3], values[4], values[5]);
	    // Matrix.Multiply defaults to MatrixOrder.Prepend, so the product is other × matrix: the
	    // second array's transform is applied first.
	    matrix.Multiply(other);
	    other.Dispose();
		// Elements is read before matrix is disposed and returns a new six-float array.
		result.SetFloats(matrix.Elements);
		matrix.Dispose();
		context.Push(result);
		return true;
	}
}

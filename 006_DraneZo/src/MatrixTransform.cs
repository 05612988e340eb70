/*
 * A serializable operation that takes the array node at the top of the execution context and reads
 * its first six floats as an affine matrix. It applies that matrix to the current scope and
 * reports success; only array nodes are listed as allowed operand types.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

[Serializable]
internal sealed class MatrixTransform : ComponentRegistry
{
	private bool initialized = false;

	public MatrixTransform()
	{
		if (!initialized)
		{
			InitializeAllowedTypes();
			initialized = true;
		}
	}

	public MatrixTransform(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581232068);
	}

	private void InitializeAllowedTypes()
	{
		allowedTypes = new Type[] { typeof(ArrayNode) };
	}

	public override bool Process(ExecutionContext context)
	{
		ArrayNode node = context.PeekAnb();
		float[] values = node.ToFloatArray();
		// System.Drawing order is m11, m12, m21, m22, dx, dy; an array with fewer than six values
		// throws IndexOutOfRangeException.
		Matrix matrix = new Matrix(values[0], values[1], values[2], values[3], values[4], values[5]);
		context.GetCurrentScope().ApplyTransform(matrix);
		return true;
	}
}

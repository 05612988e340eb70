/*
 * Operator that scales a table operand. Process reads a scale number and a table from the
 * execution context, then pushes the result of ApplyTransform with a uniform scaling matrix. The
 * default constructor sets the allowed operand types to ConfigTable and NumericValue3.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
[Serializable]
internal sealed class MatrixRule : FontSubsetter4
{
	private bool initialized = false;

	public MatrixRule()
	{
		if (!initialized)
		{
			InitializeAllowedTypes();
			initialized = true;
		}
	}

	public MatrixRule(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581228737);
	}

	private void InitializeAllowedTypes()
	{
		allowedTypes = new Type[2] { typeof(ConfigTable), typeof(NumericValue3) };
	}

	public override bool Process(ExecutionContext context)
	{
		// The scale is peeked rather than popped, and the table is popped after it. For example, a
		// scale of 2 gives the matrix [2, 0, 0, 2, 0, 0].
		float scale = context.PeekDnh().ToSingle();
		ConfigTable table = context.PopTable();
		float[] matrix = new float[6]
		{
			scale,
			0f,
			0f,
			scale,
			0f,
			0f
		};
		context.Push(ApplyTransform(table, matrix, context));
		return true;
	}
}

/*
 * Operator that reads an array operand from the execution context, builds an affine Matrix from
 * its first six numbers and concatenates it onto the current scope. In host mode, while the host
 * record has a begin marker but no end marker yet, a clone of the matrix is also given to the host
 * source.
 */
using System;
using System.Text;
using System.Drawing.Drawing2D;

[Serializable]
internal sealed class MatrixOperator : ComponentRegistry
{
	public MatrixOperator()
	{
		bool flag = !this.initialized;
		if (flag)
		{
			this.InitializeAllowedTypes();
			this.initialized = true;
		}
	}

	/// <summary>
	/// This constructor leaves allowedTypes unset, since it skips InitializeAllowedTypes.
	/// </summary>
	public MatrixOperator(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580236791);
	}

	private void InitializeAllowedTypes()
	{
		base.allowedTypes = new Type[] { typeof(ArrayNode) };
	}

	public override bool Process(ExecutionContext context)
	{
		float[] values = context.PeekAnb().ToFloatArray();
		// The values fill m11, m12, m21, m22, dx and dy in that order; an array shorter than six
		// throws.
		Matrix matrix = new Matrix(values[0], values[1], values[2], values[3], values[4], values[5]);
		context.GetCurrentScope().Concatenate(matrix);
		bool flag = context.IsHostModeSet();
		if (flag)
		{
			bool flag2 = context.GetHostRecord().GetBeginMarker() != -1L && context.GetHostRecord().GetEndMarker() == -1L;
			if (flag2)
			{
				// A clone is passed, so the host source gets its own Matrix object rather than the
				// instance concatenated above.
				context.GetHostSource().SetMatrix(matrix.Clone());
			}
		}
		return true;
	}

	private bool initialized = false;
}

/*
 * Registered operation that transforms a point through a 2D affine matrix. It reads two numbers,
 * plus optionally a six-element array, from an execution context and writes the transformed X and
 * Y back. Without an array, the current scope's matrix is used. Operand shapes that match neither
 * form report failure through ProtocolMessage.Fail2, yet Process still returns true.
 */
using System;
using System.Drawing.Drawing2D;

[Serializable]
internal sealed class SerializableMatrixTransform : ComponentRegistry
{
	private bool initialized = false;

	public SerializableMatrixTransform()
	{
		if (!initialized)
		{
			InitializeTypes();
			initialized = true;
		}
	}

	/// <summary>
	/// Leaves allowedTypes unset, because InitializeTypes runs only in the parameterless
	/// constructor.
	/// </summary>
	public SerializableMatrixTransform(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.DecodeString(1580706934);
	}

	private void InitializeTypes()
	{
		allowedTypes = new Type[]
		{
			typeof(ProtocolMessage)
		};
	}

	public override bool Process(ExecutionContext context)
	{
		float topSpacing;
		float leftSpacing;
		Matrix matrix;
		if (context.__neda80eac4ea34327848de079(typeof(NumericValue3), typeof(NumericValue3)))
		{
			topSpacing = context.PeekDnh().ToSingle();
			leftSpacing = context.PeekDnh().ToSingle();
			matrix = context.GetCurrentScope().__n229693d1d684bace1d31ca1f();
		}
		else if (context.__neda80eac4ea34327848de079(typeof(NumericValue3), typeof(NumericValue3), typeof(ArrayNode)))
		{
			float[] m = context.PeekAnb().ToFloatArray();
			topSpacing = context.PeekDnh().ToSingle();
			leftSpacing = context.PeekDnh().ToSingle();
			// The array needs at least six entries. Example: [1,0,0,1,10,20] moves point (3,4) to
			// (13,24).
			matrix = new Matrix(m[0], m[1], m[2], m[3], m[4], m[5]);
		}
		else
		{
			ProtocolMessage.Fail2(context, new NameOnlyHandler());
			return true;
		}

		// The point is built as (leftSpacing, topSpacing), the reverse of the order in which the
		// two values were read.
		System.Drawing.PointF[] xy = new System.Drawing.PointF[]
		{
			new System.Drawing.PointF(leftSpacing, topSpacing)
		};
		matrix.TransformPoints(xy);
		context.__n72e6ed4ee229fc2652542484((double)xy[0].X);
		context.__n72e6ed4ee229fc2652542484((double)xy[0].Y);
		return true;
	}
}

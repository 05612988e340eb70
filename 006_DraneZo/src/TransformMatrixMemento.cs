/// <summary>
/// Operation that inverts the affine matrix given by the first six floats of the ArrayNode operand.
/// It writes the inverse into the PayloadNode2 operand and appends that, or sends an error carrying
/// NamedTypeInfo2 when no inverse exists. Both Matrix objects are disposed.
/// </summary>
[System.Serializable]
internal sealed class TransformMatrixMemento : ComponentRegistry
{
	private bool initialized = false;
	public TransformMatrixMemento()
	{
		if (!initialized)
		{
			InitAllowedTypes();
			initialized = true;
		}
	}
	public TransformMatrixMemento(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
	}
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580225827);
	}
	private void InitAllowedTypes()
	{
		allowedTypes = new System.Type[] {typeof(ArrayNode), typeof(PayloadNode2)};
	}
	public override bool Process(ExecutionContext context)
	{
		PayloadNode2 target = context.PeekOpn();
		ArrayNode source = context.PeekAnb();
		float[] values = source.ToFloatArray();
		// The elements are m11, m12, m21, m22, dx, dy: [2,0,0,2,10,0] inverts to
		// [0.5,0,0,0.5,-5,0].
		System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(values[0], values[1], values[2], values[3], values[4], values[5]);
		if (matrix.IsInvertible)
		{
			System.Drawing.Drawing2D.Matrix inverse = matrix.Clone();
			inverse.Invert();
			target.SetFloats(inverse.Elements);
			inverse.Dispose();
			context.Append(target);
		}
		else
		{
			ProtocolMessage.SendError(context, new NamedTypeInfo2());
		}
		matrix.Dispose();
		return true;
	}
}

/*
 * Serializable exception derived from RenderException2. Its four constructors pass straight to the
 * base, including the serialization constructor used when it is deserialized.
 */
using System;

[Serializable]
internal sealed class EvaluationException : RenderException2
{
	public EvaluationException()
	{
	}

	public EvaluationException(string message) : base(message)
	{
	}

	public EvaluationException(string message, Exception innerException) : base(message, innerException)
	{
	}

	protected EvaluationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
	{
	}
}

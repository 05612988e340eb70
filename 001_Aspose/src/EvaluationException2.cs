/*
 * Exception type that carries only the base message and inner exception; the protected constructor
 * lets [Serializable] instances be rebuilt from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class EvaluationException2 : Exception
{

	public EvaluationException2()
	{
	}

	public EvaluationException2(string message) : base(message)
	{
	}

	public EvaluationException2(string message, Exception innerException) : base(message, innerException)
	{
	}

	protected EvaluationException2(SerializationInfo info, StreamingContext context) : base(info, context)
	{
	}
}

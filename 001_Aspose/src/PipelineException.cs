/*
 * A serializable exception that adds nothing to its base class. All four constructors, including
 * the serialization one, pass straight through to the base.
 */
using System;
using System.Runtime.Serialization;
[Serializable]
internal sealed class PipelineException : ProcessingException7
{
	public PipelineException()
	{
	}

	public PipelineException(string message)
		: base(message)
	{
	}

	public PipelineException(string message, Exception innerException)
		: base(message, innerException)
	{
	}

	protected PipelineException(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}

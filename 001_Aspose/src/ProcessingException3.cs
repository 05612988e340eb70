/*
 * An exception type with the usual four constructors, including the serialization constructor that
 * rebuilds it from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ProcessingException3 : ProcessingBaseException
{
	public ProcessingException3()
	{
	}

	public ProcessingException3(string message)
		: base(message)
	{
	}

	public ProcessingException3(string message, Exception innerException)
		: base(message, innerException)
	{
	}

	protected ProcessingException3(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}

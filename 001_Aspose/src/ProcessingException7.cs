/*
 * Serializable exception with the usual four constructors: none, message, message plus inner
 * exception, and the protected one for serialization.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal class ProcessingException7 : Exception
{
	public ProcessingException7()
	{
	}

	public ProcessingException7(string message)
		: base(message)
	{
	}

	public ProcessingException7(string message, Exception innerException)
		: base(message, innerException)
	{
	}

	protected ProcessingException7(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}

/*
 * An exception that derives from ComputeException and adds no state of its own; every constructor
 * passes straight to the base.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ProcessingException5 : ComputeException
{
	public ProcessingException5()
	{
	}

	public ProcessingException5(string message) : base(message)
	{
	}

	public ProcessingException5(string message, System.Exception innerException) : base(message, innerException)
	{
	}


	protected ProcessingException5(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}

}

/*
 * Carries no data beyond System.Exception. Its four constructors pass straight to the base: empty,
 * message, message plus inner exception, and the serialization pair.
 */
using System;
using System.Runtime.Serialization;

[System.Serializable]
internal class ComputeException : System.Exception
{
	public ComputeException() : 
		base()
	{
	}

	public ComputeException(string message) : 
		base(message)
	{
	}

	public ComputeException(string message, System.Exception innerException) : 
		base(message, innerException)
	{
	}

	protected ComputeException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
		base(info, context)
	{
	}
}

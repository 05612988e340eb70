/*
 * A serializable exception carrying a message and an optional inner exception, including the
 * protected constructor used when deserializing.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal class BinaryFormatException : Exception
{
	public BinaryFormatException()
	{
	}

	public BinaryFormatException(string message)
		: base(message)
	{
	}

	public BinaryFormatException(string message, Exception inner)
		: base(message, inner)
	{
	}

	protected BinaryFormatException(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}

/*
 * A sealed IOException subtype that adds no members and offers the empty, message,
 * message-plus-inner and serialization constructors.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

[Serializable]
internal sealed class DataIOException : IOException
{
	public DataIOException()
	{
	}

	public DataIOException(string message) : base(message)
	{
	}

	public DataIOException(string message, Exception innerException) : base(message, innerException)
	{
	}

	protected DataIOException(SerializationInfo info, StreamingContext context) : base(info, context)
	{
	}
}

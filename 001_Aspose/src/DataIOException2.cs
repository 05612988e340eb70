/*
 * An IOException subtype with the standard constructors, including the protected one that lets
 * this [Serializable] type be rebuilt from serialized data.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

[Serializable]
internal sealed class DataIOException2 : IOException
{
	public DataIOException2()
	{
	}

	public DataIOException2(string message)
		: base(message)
	{
	}

	public DataIOException2(string message, Exception innerException)
		: base(message, innerException)
	{
	}

	protected DataIOException2(SerializationInfo serializationInfo, StreamingContext streamingContext)
		: base(serializationInfo, streamingContext)
	{
	}
}

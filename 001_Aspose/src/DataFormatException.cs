/*
 * An exception derived from RenderException2 whose four constructors, the serialization one
 * included, only pass their arguments on to the base class.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class DataFormatException : RenderException2
{
	public DataFormatException()
	{
	}

	public DataFormatException(string message)
		: base(message)
	{
	}

	public DataFormatException(string message, Exception innerException)
		: base(message, innerException)
	{
	}

	protected DataFormatException(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}

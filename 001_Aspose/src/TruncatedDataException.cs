/*
 * An end-of-stream exception for truncated input, serializable through the protected
 * deserialization constructor.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TruncatedDataException : EndOfStreamException
{
	public TruncatedDataException()
		: base(StringTable.xjd(-301648472))
	{
	}

	protected TruncatedDataException(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}

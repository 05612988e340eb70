/*
 * An InvalidCastException subtype with the usual four constructors; the protected one lets this
 * [Serializable] type be rebuilt from serialized data.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class StrictCastException : InvalidCastException
{
	public StrictCastException()
	{
	}

	public StrictCastException(string message)
		: base(message)
	{
	}

	public StrictCastException(string message, Exception innerException)
		: base(message, innerException)
	{
	}

	protected StrictCastException(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}

/*
 * Exception type derived from IOException, so any handler that catches IOException also catches
 * it; each of its four constructors only forwards its arguments to the base.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

#pragma warning disable 1591 // remove XML header warning
[Serializable]
internal class BaseError : IOException
{
	public BaseError()
	{
	}

	public BaseError(string message)
		: base(message)
	{
	}

	public BaseError(string message, Exception innerException)
		: base(message, innerException)
	{
	}

	protected BaseError(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}
#pragma warning restore 1591 // restore XML header warning

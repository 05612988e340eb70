/*
 * Exception type derived from BinaryFormatException, whose message, inner-exception and
 * serialization constructors each pass straight to the base.
 */
using System;

[global::System.Serializable]
internal sealed class PaddingException : BinaryFormatException
{
	public PaddingException()
	{
	}

	public PaddingException(string message) : base(message)
	{
	}

	public PaddingException(string message, Exception innerException) : base(message, innerException)
	{
	}

	protected PaddingException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
	{
	}
}

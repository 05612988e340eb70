/*
 * Exception type for rendering failures, with the standard and serialization constructors so
 * instances can be serialized.
 */
using System;
using System.Runtime.Serialization;



[Serializable]
internal class RenderException2 : Exception
{
	public RenderException2()
	{
	}

	public RenderException2(string message) : base(message)
	{
	}

	public RenderException2(string message, Exception innerException) : base(message, innerException)
	{
	}

	protected RenderException2(SerializationInfo info, StreamingContext context) : base(info, context)
	{
	}
}

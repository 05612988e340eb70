/*
 * Serializable exception that adds no members of its own; each constructor passes its message,
 * inner exception or serialization data to the base.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class LoadException : ProcessingException7
{
	public LoadException()
	{
	}
	public LoadException(string message) : base(message)
	{
	}
	public LoadException(string message, Exception inner) : base(message, inner)
	{
	}
	protected LoadException(SerializationInfo info, StreamingContext context) : base(info, context)
	{
	}
}

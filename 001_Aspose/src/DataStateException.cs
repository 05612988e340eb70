/*
 * An InvalidOperationException subtype with the usual constructors, including the protected one
 * that lets a [Serializable] exception be restored from SerializationInfo.
 */
using System;

[Serializable]
internal sealed class DataStateException : InvalidOperationException
{
	public DataStateException()
	{
	}

	public DataStateException(string message)
		: base(message)
	{
	}

	public DataStateException(string message, Exception innerException)
		: base(message, innerException)
	{
	}

	protected DataStateException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		: base(info, context)
	{
	}
}

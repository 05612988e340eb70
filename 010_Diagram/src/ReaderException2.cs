/*
 * Sealed exception deriving from DiagramException4, with the standard empty, message,
 * message-with-inner and serialization constructors.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

[Guid("ebc25cf6-9120-4283-b972-0e5520d0000A")]
internal sealed class ReaderException2 : DiagramException4
{
	public ReaderException2()
	{
	}

	public ReaderException2(string message)
		: base(message)
	{
	}

	public ReaderException2(string message, Exception innerException)
		: base(message, innerException)
	{
	}

	/// <summary>
	/// Private because the class is sealed; runtime deserialization still finds and calls it.
	/// </summary>
	private ReaderException2(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}

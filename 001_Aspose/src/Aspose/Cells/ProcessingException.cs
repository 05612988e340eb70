/*
 * Adds nothing to Exception: each constructor passes straight to the base, and the protected one
 * lets serialization rebuild an instance of this Serializable type.
 */
using System;
using System.Runtime.Serialization;

namespace Aspose.Cells;

[Serializable]
internal sealed class ProcessingException : Exception
{
	public ProcessingException()
	{
	}

	public ProcessingException(string message)
		: base(message)
	{
	}

	public ProcessingException(string message, Exception innerException)
		: base(message, innerException)
	{
	}

	protected ProcessingException(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}

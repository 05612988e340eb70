/*
 * Serializable IOException subtype for format errors, with the usual constructors, including one
 * for deserialization.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

[Serializable]
internal sealed class FileFormatException : IOException
{
	public FileFormatException()
	{
	}

	public FileFormatException(string message)
		: base(message)
	{
	}

	public FileFormatException(string message, Exception innerException)
		: base(message, innerException)
	{
	}

	/// <summary>
	/// Restores the exception from serialized data.
	/// </summary>
	protected FileFormatException(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}

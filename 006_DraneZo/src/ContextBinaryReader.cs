/*
 * Adds one replaceable context object to a BinaryReader so that code reading the stream can share
 * it.
 */
using System.IO;

internal sealed class ContextBinaryReader : BinaryReader
{
	private object context;

	internal ContextBinaryReader(Stream stream, object value)
		: base(stream)
	{
		context = value;
	}

	internal object GetContext()
	{
		return context;
	}

	internal void SetContext(object value)
	{
		context = value;
	}
}

/*
 * Base for filters that wrap a stream and write their parameters through an AttributeWriter.
 */
using System.IO;

internal abstract class StreamFilter
{
	/// <summary>
	/// Returns the stream that wraps the one passed in.
	/// </summary>
	internal abstract Stream Wrap(Stream stream);
	internal abstract void WriteParameters(AttributeWriter writer);
}

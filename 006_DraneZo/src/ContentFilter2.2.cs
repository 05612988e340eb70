/*
 * Wraps a stream in a ForwardOnlyStream and writes one fixed attribute name and value pair.
 */
using System.IO;

internal sealed class ContentFilter2 : StreamFilter
{
	internal override Stream Wrap(Stream value)
	{
		return new ForwardOnlyStream(value);
	}

	internal override void WriteAttributes(AttributeWriter writer)
	{
		writer.Set(StringTable5.Lookup(-845089386), StringTable5.Lookup(-845089263));
	}
}

/*
 * Base for stream filters. Subclasses wrap a stream or a string table writer, and the MemoryStream
 * overload runs a whole buffer through the stream form.
 */
using System.IO;

abstract class StreamFilter
{
	[ConditionalWrite(true)]
	internal abstract Stream Filter(Stream stream);

	[ConditionalWrite(true)]
	internal abstract void Filter(StringTableWriter writer);

	protected StreamFilter()
	{
	}

	internal virtual MemoryStream Filter(MemoryStream memoryStream)
	{
		MemoryStream memoryStream2 = new MemoryStream();
		// The cast throws unless the subclass returns a WriteOnlyStreamWrapper.
		// MemoryStream.WriteTo copies the full buffer regardless of Position, and the filtered
		// output lands in memoryStream2.
		WriteOnlyStreamWrapper wrapper = (WriteOnlyStreamWrapper) Filter((Stream) memoryStream2);
		memoryStream.WriteTo((Stream) wrapper);
		return memoryStream2;
	}
}

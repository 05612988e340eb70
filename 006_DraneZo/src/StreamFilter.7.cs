/*
 * Abstract base whose subclasses wrap a stream and configure a content sink.
 */
using System.IO;
internal abstract class StreamFilter
{
    internal abstract Stream Wrap(Stream stream);
    internal abstract void Configure(ContentSink sink);
}

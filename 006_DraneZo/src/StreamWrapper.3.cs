/*
 * Base for types that wrap a stream and configure a stream context.
 */
using System.IO;

abstract class StreamWrapper {
    internal abstract Stream Wrap(Stream stream);

    internal abstract void Configure(StreamContext context);
}

/*
 * Abstract filter that returns a Stream for an input Stream and configures an ElementWriter.
 */
using System.IO;

internal abstract class StreamFilter
{
    internal abstract Stream Apply(Stream input);

    internal abstract void Configure(ElementWriter writer);
}

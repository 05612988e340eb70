/*
 * Abstract stream filter returning a Stream for an input Stream and taking options from a
 * DocumentWriter2; its members are internal abstract, so only types in the same assembly can
 * implement them.
 */
using System.IO;

internal abstract class StreamFilter
{
    internal abstract Stream Filter(Stream input);

    internal abstract void SetOptions(DocumentWriter2 writer);
}

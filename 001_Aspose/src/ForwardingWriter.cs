/*
 * Pairs an object identifier with a stream consumer, both required at construction, and writes by
 * delegating entirely to that consumer.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class ForwardingWriter : ContainerStream, IStreamConsumer
{
    private readonly ObjectIdentifier source;
    private readonly IStreamConsumer target;

    internal ForwardingWriter(ObjectIdentifier part, IStreamConsumer stream)
    {
        source = part ?? throw new ArgumentNullException(StringTable.xjd(-301765289));
        target = stream ?? throw new ArgumentNullException(StringTable.xjd(-301765300));
    }

    [SpecialName]
    public ObjectIdentifier GetSource()
    {
        return source;
    }

    /// <summary>
    /// No output of its own: the wrapped consumer writes everything, and the source identifier is
    /// not used here.
    /// </summary>
    public void WriteTo(Stream outputStream)
    {
        target.WriteTo(outputStream);
    }
}

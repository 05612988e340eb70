/*
 * Reads a FontTable from stream a and writes its serialized form to stream b through a new
 * StreamWriter.
 */
using System;
using System.IO;

// ReSharper disable once CheckNamespace
internal sealed class StreamConverter2
{
    public static void Convert(Stream a, Stream b)
    {
        FontTable xpsDocument = StreamConverter.ReadFirstEntry(a);
        ResourceTableWriter writer = new ResourceTableWriter();
        writer.Serialize(xpsDocument).bnug(new StreamWriter(b));
    }
}

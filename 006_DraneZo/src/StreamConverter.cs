/*
 * Reads the first document from the source through a ResourceSerializer with dirty tracking off.
 * It then builds it with a SectionWriter using the compact flag and writes the result to the
 * target, handing back the serialized header.
 */
using System.IO;

internal sealed class StreamConverter
{
    public static void ConvertStream(Stream source, Stream target, bool compact, out SerializedHeader header)
    {
        FontTable table = ReadFirstEntry(source);
        SectionWriter writer = new SectionWriter(compact);
        writer.Build(table, out header).Write(new StreamWriter(target));
    }

    internal static FontTable ReadFirstEntry(Stream source)
    {
        ResourceSerializer serializer = ResourceSerializer.Create();
        serializer.SetDirty(false);
        return serializer.ReadDocuments(new StreamReader(source))[0];
    }
}

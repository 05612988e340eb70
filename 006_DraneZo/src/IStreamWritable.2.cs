/*
 * Writes itself either to a Stream or to a kxq writer.
 */
using System.IO;

internal interface IStreamWritable : sbk
{
    void WriteTo(Stream stream);

    void WriteToWriter(kxq writer);
}

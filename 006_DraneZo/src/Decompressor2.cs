/*
 * Rewinds both streams, then copies every byte the CompressedReader yields from input into output
 * until ReadByte returns -1. Initialize is called before the first read.
 */
using System.IO;

internal sealed class Decompressor2
{
    public void Decompress(Stream input, Stream output)
    {
        input.Seek(0L, SeekOrigin.Begin);
        output.Seek(0L, SeekOrigin.Begin);
        CompressedReader reader = new CompressedReader(input);
        reader.Initialize();
        int value;
        while ((value = reader.ReadByte()) != -1)
        {
            output.WriteByte((byte)value);
        }
    }
}

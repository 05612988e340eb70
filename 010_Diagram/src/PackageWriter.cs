/*
 * Collects named entries into an archive set to compression Level5 and writes the archive, when
 * Save is called, to the stream given at construction. Stream entries go through ufk and byte
 * entries through uez, and each entry created from bytes gets aakc set to 0.
 */
using System.IO;

internal sealed class PackageWriter

{
    private readonly bxz archive;
    private readonly Stream output;
    public PackageWriter(Stream stream)
    {
        archive = new bxz();
        archive.uez(CompressionLevel.Level5);
        output = stream;
    }

    public void AddEntry(string name, Stream content)
    {
        archive.ufk(name, (string)null, content);
    }

    public void AddEntry(string name, byte[] content)
    {
        Reference entry = archive.uez(name, (string)null, content);
        entry.aakc((short)0);
    }

    /// <summary>
    /// Nothing reaches the output stream until this call.
    /// </summary>
    public void Save()
    {
        archive.ufc(output);
    }
}

/*
 * Wraps an ItemSequence archive that uses compression level 5. It adds named entries from streams
 * or byte arrays and writes the whole archive to the constructor's stream only when Save is
 * called.
 */
using System.IO;

internal sealed class ArchiveWriter
{
    private readonly ItemSequence archive;
    private readonly Stream output;

    public ArchiveWriter(Stream output)
    {
        archive = new ItemSequence();
        archive.SetCompressionLevel(CompressionLevel2.Level5);
        this.output = output;
    }

    public void AddEntry(string name, Stream stream)
    {
        archive.CreateEntry(name, (string) null, stream);
    }

    public void AddBytes(string name, byte[] bytes)
    {
        CipherHeader entry = archive.CreateEntry(name, (string) null, bytes);
        // Byte-array entries get method 0 set on their header, while stream entries keep the
        // sequence's default.
        entry.SetMethod(0);
    }

    public void Save()
    {
        archive.Save(output);
    }
}

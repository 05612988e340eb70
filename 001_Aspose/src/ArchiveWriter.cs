/*
 * Copies streams into an archive as entries: each AddEntry call opens an entry, copies its source
 * and closes it, and Finish must come after the last entry to end the archive.
 */
using System;
using System.IO;

/// <summary>
/// Writes streams as entries of an archive.
/// </summary>
sealed class ArchiveWriter
{
    private readonly ArchiveEntryStream archive;

    internal ArchiveWriter(Stream stream)
    {
        archive = new ArchiveEntryStream(stream);
        archive.SetArchiveFormat(ArchiveFormat.Default);
    }

    internal void AddEntry(string name, Stream stream)
    {
        archive.CreateEntry(name).vqt(DateTime.Now);
        byte[] bytes = new byte[1024];
        int count = 0;
        // Reads until the source returns 0; that last empty read also issues a zero-length write.
        do
        {
            count = stream.Read(bytes, 0, bytes.Length);
            archive.Write(bytes, 0, count);
        } while (count > 0);
        archive.Flush();
        archive.Reserved();
    }

    public void Finish()
    {
        archive.Flush();
        archive.Finish();
    }

    public void SetCompression(int method)
    {
        archive.SetCompressionMethod((CompressionMethod)method);
    }
}

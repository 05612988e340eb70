/*
 * Wraps a document source that is read from a file, read from a stream, or created empty for a
 * given version, and writes it out. Load writes the header first. It then writes each
 * cross-reference entry that passes its checks and is in use, and stores the offset each object
 * was written at back into its entry. The trailer is written last.
 */
using System.IO;

internal sealed class PdfDocument3 : IInputSource
{
    private IBrushSource source;
    public PdfDocument3(string path)
    {
        // The file stream is closed when the constructor returns, so the source cannot read from
        // it after that.
        using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
        {
            source = new DocumentSource(stream);
        }
    }
    public PdfDocument3(Stream stream) { source = new DocumentSource(stream); }
    public PdfDocument3(DraneZo.PdfVersion version) { MemoryStream stream = new MemoryStream(); source = new DocumentSource(stream, version); }
    public IElementBase Open() { return (IElementBase)source; }
    public void Load(string path)
    {
        // FileMode.Create truncates an existing file before anything is written.
        using (Stream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
        {
            Load(stream);
        }
    }
    public void Load(Stream stream)
    {
        IByteWriter writer = PdfObjectFactory.CreateStreamReader(stream);
        writer.Context().SetEnabled(false);
        writer.Seek(0L, SeekOrigin.Begin);
        IAsyncWriter objectWriter = PdfObjectFactory.CreateDefaultFontSet();
        objectWriter.Write(writer, Open().GetHeader());
        foreach (RecordHeader6 entry in Open().GetCrossReferences().GetEntries())
        {
            // An entry is written only if its quaternary value is 0 or it is not big-endian. It
            // must also be in use, with a nonzero sequence. A lookup that returns null is skipped.
            if (entry.GetQuaternary() == 0 || !entry.IsBigEndian())
            {
                if (entry.GetValueKind() != CertificateStatus.Free && entry.GetSequence() != 0)
                {
                    IChannelState item = Open().GetCrossReferences().GetObject(entry.GetSequence(), entry.GetSecondary());
                    if (item != null)
                    {
                        long offset = objectWriter.Write(writer, item);
                        // The position returned by the write is stored in the entry, giving the
                        // object's new offset in the output.
                        entry.SetTicks(offset);
                    }
                }
            }
        }
        PdfObjectFactory.CreateDefaultFontSet().Write(writer, source.GetTrailer());
    }
}

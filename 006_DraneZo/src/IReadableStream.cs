/*
 * Declares a seekable, closable stream view with position, length, format version and an ownership
 * flag.
 */
using System.IO;
internal interface IReadableStream {
    IOptions Context();
    ISignatureData Owner();
    bool EndOfStream();
    long Position();
    long Length();
    double FormatVersion();
    bool OwnsStream();
    void Seek(long offset, SeekOrigin origin);
    void Close();
}

/// <summary>
/// Disposable bit-level reader that fills byte arrays, skips bits, flushes, and reports whether it
/// is readable and seekable.
/// </summary>
internal interface IByteSink : System.IDisposable {
void ReadBit(byte[] p0);
void ReadBits(byte[] p0, int p1);
void ReadRemainingBits(byte[] p0, out int p1);
void Flush();
void SkipBits(int p0);
bool IsReadable();
bool IsSeekable();
}

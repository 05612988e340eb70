/*
 * Disposable writer with synchronous Write overloads for strings, bytes, chars and arrays. The
 * string and array forms also have Task-returning WriteAsync versions, and there is a ReadByte
 * method.
 */
using System.Threading.Tasks;

internal interface TextWriter2 : System.IDisposable, qnv
{
	byte ReadByte();

	void Write(string p0);

	void Write(byte p0);

	void Write(byte[] p0);

	void Write(char p0);

	void Write(char[] p0);

	void Write(byte[] p0, int p1, int p2);

	Task WriteAsync(string p0);

	Task WriteAsync(byte[] p0);

	Task WriteAsync(char[] p0);

	Task WriteAsync(byte[] p0, int p1, int p2);
}

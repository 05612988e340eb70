/*
 * Disposable output holder with a settable text writer, stream, file name and encoding name.
 */
using System;
internal interface IStreamWriter2 : System.IDisposable
{
System.IO.TextWriter GetWriter();
void SetWriter(System.IO.TextWriter writer);
System.IO.Stream GetStream();
void SetStream(System.IO.Stream stream);
string GetFileName();
void SetFileName(string fileName);
string GetEncoding();
void SetEncoding(string encoding);
}

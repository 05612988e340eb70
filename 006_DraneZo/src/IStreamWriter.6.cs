/*
 * Writes to a Stream, either plainly or with two extra string arguments.
 */
using System.IO;

interface IStreamWriter
{
    
    void Write(Stream p0);
    
    void WriteNamed(string p0, string p1, Stream p2);
}

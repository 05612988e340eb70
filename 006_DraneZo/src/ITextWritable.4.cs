/*
 * COM-visible contract that writes output to a supplied TextWriter.
 */
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[jcd(oad.Level1)]
internal interface ITextWritable
{
    void WriteTo(TextWriter p0);
}

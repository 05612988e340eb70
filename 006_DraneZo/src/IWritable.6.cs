/*
 * Partially COM-visible contract that writes output to a supplied TextWriter.
 */
using System.IO;
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Partial)]
internal interface IWritable
{
    void WriteTo(TextWriter p0);
}

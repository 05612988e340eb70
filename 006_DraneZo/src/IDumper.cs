/*
 * COM-visible contract that writes a dump to a given TextWriter.
 */
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.Public)]
internal interface IDumper
{
    void Dump(TextWriter p0);
}

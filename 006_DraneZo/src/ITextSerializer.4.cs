/*
 * COM-exposed contract that writes text to a supplied TextWriter.
 */
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComType(ExposureLevel.Restricted)]
interface ITextSerializer
{
    void WriteTo(TextWriter writer);
}

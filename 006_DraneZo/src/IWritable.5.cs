/*
 * Declares a COM-visible method that writes content to a TextWriter.
 */
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementKind(ApiLevel.Level1)]
internal interface IWritable
{
    void WriteTo(TextWriter writer);
}

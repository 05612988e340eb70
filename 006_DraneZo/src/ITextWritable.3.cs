/*
 * Writes its content to a TextWriter, as a COM-visible DOM level one binding.
 */
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level1)]
internal interface ITextWritable
{
    void WriteTo(TextWriter writer);
}

/*
 * COM-visible native contract for writing the implementer's text form to a TextWriter.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Provider(ProviderKind.Native)]
internal interface ITextSerializable
{
    void WriteTo(System.IO.TextWriter writer);
}

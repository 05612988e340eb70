/*
 * Declares a COM-visible abstract source whose subclasses return a byte array for a ByteRequest
 * and a length.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Flags2(DispatchKind.Public)]
internal abstract class ByteSource2
{
    public abstract byte[] GetBytes(ByteRequest request, int length);
}

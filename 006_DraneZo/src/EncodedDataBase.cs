/*
 * Abstract, COM-visible base whose one contract turns a klw source and a uint length into a byte
 * array.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Provider(ProviderKind.All)]
internal abstract class EncodedDataBase
{
    public abstract byte[] Encode(klw source, uint length);
}

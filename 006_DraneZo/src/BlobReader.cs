/*
 * Abstract reader that returns a byte array of a requested length for a TextStyle7 value.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Object)]
internal abstract class BlobReader
{
	public abstract byte[] ReadBlob(TextStyle7 style, int length);
}

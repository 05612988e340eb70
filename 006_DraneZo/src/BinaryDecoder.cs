/*
 * Abstract base exposed to COM, whose subclasses supply Decode, which returns bytes.
 */
using System.Runtime.InteropServices;

#nullable disable

[ComVisible(true)]
[ComponentVersion(AttributeTarget.All)]
internal abstract class BinaryDecoder
{
  public abstract byte[] Decode(aapq p0, uint p1);
}

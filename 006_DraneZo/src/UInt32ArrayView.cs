/*
 * Script-visible typed view that reads and writes unsigned 32-bit values in four-byte steps inside
 * an underlying buffer, starting at the view's ByteOffset.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("Uint32Array")]
[Scope(ElementKind.Class)]
internal sealed class UInt32ArrayView : TypedBuffer<uint>
{
    [Tag("BYTES_PER_ELEMENT")]
    public static readonly byte BytesPerElement = 4;
    #region Base Members
    
    public override uint this[int index]
    {
        get
        {
			var buffer = Buffer;
		
			var offset = ByteOffset;
		
			// With ByteOffset 8, index 3 reads the four bytes starting at 8 + 3 * 4 = 20; this
			// indexer itself checks no range.
			var position = offset + index * BytesPerElement;
		
			return ArrayBuffer
				.ReadUInt32(buffer, position);
        }
        set
        {
			var buffer = Buffer;
		
			var offset = ByteOffset;
			var relative = index * BytesPerElement;
		
			ArrayBuffer
				.WriteUInt32(
					buffer, 
					offset + relative, 
					value);
        }
    }
    #endregion
}

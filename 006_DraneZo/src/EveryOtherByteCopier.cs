/// <summary>
/// Copies every even-indexed source byte to the start of destination, so six source bytes fill
/// destination[0..2].
/// </summary>
internal sealed class EveryOtherByteCopier : ByteTransformBase {
    protected override void CopyEverySecondByte(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        int destIndex = 0;
        for (int i = 0; i < source.Length; i += 2) {
            destination[destIndex++] = source[i];
        }
    }
}

/// <summary>
/// Hands pixel conversion to an inner filter, which must be set before Initialize runs; this class
/// does no pixel work itself.
/// </summary>
internal sealed class FilterChain : ByteTransformBase {
    protected override void Initialize() {
        // Without an inner filter, Initialize throws ArgumentNullException. Otherwise it releases
        // any pending resource.
        if (Inner == null)
            throw new System.ArgumentNullException(
              ResourceStrings.GetString(989955269));
        if (PendingResource != null)
            ResourceReleaser.Release(PendingResource);
    }

    protected override void ConvertPixelData(
      byte[] source,
      int sourceOffset,
      int sourceLength,
      int width,
      int height,
      byte[] destination,
      int destinationOffset,
      int destinationStride) {
        // Inner and ColorMode are read once into locals and passed along with ColorSpace.
        FilterInner inner = Inner;
        ColorModes colorMode = ColorMode;
        inner.ConvertPixelData(colorMode, source, sourceOffset, sourceLength, width, height, ColorSpace, destination, destinationOffset);
    }
}

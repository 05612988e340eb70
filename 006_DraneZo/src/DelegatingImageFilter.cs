/// <summary>
/// Hands the whole pixel conversion to the configured Filter and passes BytesPerRow where
/// targetStride would go. ValidateSource rejects a missing Filter.
/// </summary>
internal sealed class DelegatingImageFilter : ConverterBase {
    protected override void ValidateSource() {
        if (Filter == null) {
            throw new System.ArgumentNullException(ResourceStrings.GetString(1901157990));
        }
    }
    protected override void ConvertBytes(byte[] source, int sourceOffset, int x, int width, int height, byte[] target, int targetOffset, int targetStride) {
        Filter.Convert(Parameters, source, sourceOffset, x, width, height, BytesPerRow, target, targetOffset);
    }
}

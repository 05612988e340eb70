/// <summary>
/// ByteBuffer4 built from a capacity or from another buffer's atmq and aqvs values.
/// </summary>
internal sealed class FormatWrapper : ByteBuffer4 {
    public FormatWrapper(int capacity) : base(capacity) {
    }
    public FormatWrapper(ByteBuffer4 source) : base(source.atmq(), source.aqvs()) {
    }
}

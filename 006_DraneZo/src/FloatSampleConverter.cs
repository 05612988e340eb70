/// <summary>
/// Turns every 4-byte float in the source into three target bytes, the float cast to byte then two
/// bytes of 128; offsets and sizes are unused.
/// </summary>
internal sealed class FloatSampleConverter : PixelConverterBase {
    protected override void ConvertFloatSamples(byte[] source, int sourceOffset, int startX, int width, int height, byte[] target, int targetOffset, int targetStride) {
        int t = 0;
        int s = 0;
        while (s < source.Length) {
            target[t] = (byte)System.BitConverter.ToSingle(source, s);
            target[t + 1] = 128;
            target[t + 2] = 128;
            t += 3;
            s += 4;
        }
    }
}

/// <summary>
/// Copies every input byte to the output from index 0, each followed by two 128 bytes, tripling the
/// length.
/// </summary>
internal sealed class ByteExpandingTransform : ByteTransformBase
{
    protected override void TransformBlock(byte[] a, int b, int c, int d, int e, byte[] f, int g, int h)
    {
        int i = 0;
        for (int j = 0; j < a.Length; ++j)
        {
            f[i++] = a[j];
            f[i++] = 128;
            f[i++] = 128;
        }
    }
}

/// <summary>
/// Reads one value from the container's stream, scaled by the context's bits-per-flag, and keeps it
/// as the stride, while GetLength reports that bit width in bytes.
/// </summary>
internal sealed class BitmapRowReader : StreamContainer
{
    private int stride;

    public override void WriteContent()
    {
        stride = BinaryDataReader2.ReadScaledInt(GetStream(), GetContext().GetBitsPerFlag());
    }

    public override int GetLength()
    {
        return GetContext().GetBitsPerFlag() / 8;
    }

    public int GetStride()
    {
        return stride;
    }
}

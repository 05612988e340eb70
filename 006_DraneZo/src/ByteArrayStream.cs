/// <summary>
/// Exposes a byte array as a stream source: OpenStream wraps it in a new MemoryStream on each call,
/// HasData tests for a non-null array, and GetVersion reports the array length, or 0 without data.
/// Owned stays false unless the two-argument constructor sets it.
/// </summary>
internal sealed class ByteArrayStream : StreamSourceBase
{
    private bool owned;
    private readonly byte[] data;

    public ByteArrayStream(byte[] data)
    {
        this.data = data;
    }

    public ByteArrayStream(byte[] data, bool owned)
    {
        this.data = data;
        SetOwned(owned);
    }

    public byte[] GetData()
    {
        return data;
    }

    public override System.IO.Stream OpenStream()
    {
        return new System.IO.MemoryStream(GetData());
    }

    public override int GetVersion()
    {
        if (!HasData())
        {
            return 0;
        }

        return GetData().Length;
    }

    public override bool HasData()
    {
        return GetData() != null;
    }

    internal bool GetOwned()
    {
        return owned;
    }

    private void SetOwned(bool value)
    {
        owned = value;
    }
}

using System.Text;

/// <summary>
/// Holds raw bytes as a value. It reports an empty display name and a code of 0, and does nothing
/// when state is applied.
/// </summary>
internal sealed class TextPayload : ValueBase3
{
    private byte[] data;

    public override bool __ndeb9942bc4c3273f140f753a()
    {
        return true;
    }

    public byte[] GetData()
    {
        return data;
    }

    public void SetData(byte[] data)
    {
        this.data = data;
    }

    public override string GetDisplayName()
    {
        return string.Empty;
    }

    public override int ComputeCode(string name)
    {
        return 0;
    }

    public override void ApplyState(RenderContext2 context)
    {
    }

    public override string ToString()
    {
        // Decodes the bytes with Encoding.Default, the platform's default encoding, so the same
        // bytes can produce different text on different platforms.
        return Encoding.Default.GetString(data);
    }
}

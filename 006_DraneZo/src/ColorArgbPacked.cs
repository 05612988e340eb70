/// <summary>
/// Wraps a packed 32-bit int and extracts its bytes from lowest to highest; the top byte comes back
/// cast to AlphaMode.
/// </summary>
internal sealed class ColorArgbPacked
{
    private int value;

    internal ColorArgbPacked(int value)
    {
        this.value = value;
    }

    public int GetFirstByte()
    {
        return value & 255;
    }

    public int GetSecondByte()
    {
        return value >> 8 & 255;
    }

    public int GetThirdByte()
    {
        return value >> 16 & 255;
    }

    internal AlphaMode GetTopByte()
    {
        return (AlphaMode)(value >> 24 & 255);
    }
}

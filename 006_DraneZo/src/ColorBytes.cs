/// <summary>
/// Holds an RGB color as three bytes: SetFromInt takes the low 24 bits of a packed integer, and
/// ToInt32 repacks them with alpha forced to 0xFF.
/// </summary>
internal struct ColorBytes
{
    public byte Green;
    public byte Blue;
    public byte Red;

    public void Reset()
    {
        Blue = 0;
        Green = 0;
        Red = 0;
    }

    public void SetFromInt(int argb)
    {
        Blue = (byte)argb;
        Green = (byte)(argb >> 8);
        Red = (byte)(argb >> 16);
    }

    public int ToInt32()
    {
        const ulong opaqueA = 0xFF000000;
        var val = (int)(opaqueA | ((ulong)Red << 16) | ((ulong)Green << 8) | Blue);
        return val;
    }
}

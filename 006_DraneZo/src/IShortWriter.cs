/// <summary>
/// Single-method sink that writes one 16-bit signed short value.
/// </summary>
internal interface IShortWriter
{
    void WriteShort(short value);
}

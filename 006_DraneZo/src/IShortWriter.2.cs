/// <summary>
/// Writes a single 16-bit short value on each call.
/// </summary>
internal interface IShortWriter
{
    void Write(short value);
}

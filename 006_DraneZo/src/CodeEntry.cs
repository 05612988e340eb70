/// <summary>
/// Code is unsigned 16-bit, so it ranges from 0 to 65535. Data is an array of any length.
/// </summary>
internal sealed class CodeEntry
{
    public ushort Code;

    public byte[] Data;
}

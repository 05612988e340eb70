/// <summary>
/// Small mutable value type with a 16-bit code, a signed 8-bit level from -128 to 127, and an
/// enabled flag.
/// </summary>
internal struct FlagRecord
{
    public short Code;
    public sbyte Level;
    public bool Enabled;
}

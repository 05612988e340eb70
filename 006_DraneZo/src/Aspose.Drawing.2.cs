/// <summary>
/// Plain value record pairing a short code with a signed level and a flag.
/// </summary>
internal struct CharacterFlags
{
    public short Code;
    public sbyte Level;
    public bool IsSpecial;
}

/// <summary>
/// Code-mapping contract with getters for a name, a registry, an encoding, a list of names and a
/// font descriptor. Six MapCode variants and MapCharacter each map one int to an int, MapCodeRange
/// takes two ints, GetCodes lists codes, IsIdentity reports a flag, and GetCodeMap exposes a
/// dictionary from int to an int-to-int dictionary.
/// </summary>
internal interface IGlyphMap
{
    string GetName();

    string GetRegistry();

    System.Collections.Generic.List<string> GetNames();

    string GetEncoding();

    ppy GetFontDescriptor();

    int MapCode(int p0);

    int MapCode5(int p0);

    int MapCode4(int p0);

    int MapCode2(int p0);

    int MapCode3(int p0);

    int MapCode6(int p0);

    int MapCharacter(int p0);

    int MapCodeRange(int p0, int p1);

    int[] GetCodes();

    bool IsIdentity();

    System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, int>> GetCodeMap();
}

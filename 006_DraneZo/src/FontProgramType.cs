/// <summary>
/// Font program kinds with fixed codes: TTF is 0, Type1 is 1, CFF is 2 and OTF is 3.
/// </summary>
internal enum FontProgramType
{
    TTF = 0,
    Type1 = 1,
    CFF = 2,
    OTF = 3
}

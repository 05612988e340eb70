/// <summary>
/// Names four font outline formats: TrueType, Type 1, CFF and OpenType.
/// </summary>
internal enum IStyleRef
{
    TTF,
    Type1,
    CFF,
    OTF,
}

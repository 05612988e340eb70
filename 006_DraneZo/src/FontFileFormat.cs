/// <summary>
/// Four font file kinds with explicit values 0 to 3.
/// </summary>
internal enum FontFileFormat
{
    TTF = 0,
    Type1 = 1,
    CFF = 2,
    OTF = 3
}

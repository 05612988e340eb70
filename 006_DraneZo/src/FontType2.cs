/// <summary>
/// Font program formats TTF, Type1, CFF and OTF, numbered zero through three.
/// </summary>
internal enum FontType2
{
    TTF = 0,

    Type1 = 1,

    CFF = 2,

    OTF = 3
}

/// <summary>
/// Extends ITextInfo with two integer dimension getters, GetWidth2 and GetHeight2.
/// </summary>
internal interface IBounds : ITextInfo
{
    int GetWidth2();

    int GetHeight2();
}

/// <summary>
/// Context3 extension with indexed left and right lengths and two string-returning GetWidth
/// overloads.
/// </summary>
internal interface IGradientFactory : Context3
{
    ILength GetLeft(int i);

    ILength GetRight(int i);

    IVersionInfo GetDest();

    string GetWidth(int width, int height);

    string GetWidth(ILength first, ILength second);
}

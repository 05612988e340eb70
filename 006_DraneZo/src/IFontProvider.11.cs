/// <summary>
/// Single accessor that returns an rya font source.
/// </summary>
interface IFontProvider
{
    rya GetFontSource();
}

/// <summary>
/// Abstract formatter that turns a value with an ifn, or a pair of RenderOptions2 with an inverse
/// flag, into a string.
/// </summary>
internal abstract class BaseFormatter
{
    public abstract string Format(string value, ifn format);
    public abstract string FormatPair(RenderOptions2 first, RenderOptions2 second, bool inverse);
}

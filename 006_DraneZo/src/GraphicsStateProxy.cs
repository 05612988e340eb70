/*
 * Exposes the font metrics interface by forwarding each call to the IFontMetrics held in the base
 * value holder, which is fetched again on every call.
 */
using System.IO;

internal sealed class GraphicsStateProxy : ValueHolder12<IFontMetrics>, IFontMetrics2
{
    public string GetFontName()
    {
        return GetValue().GetFontName();
    }

    public string GetStyleName()
    {
        return GetValue().GetLocale();
    }

    public string GetPath()
    {
        return GetValue().GetVersion();
    }

    public float GetAscent()
    {
        return GetValue().GetFontFile().GetPayloadSize();
    }

    public FontStyle3 GetBounds()
    {
        return GetValue().GetBounds();
    }

    internal IPayloadSource GetFont()
    {
        return GetValue().GetFontFile();
    }

    public Stream OpenFontStream()
    {
        return GetValue().GetFontFile().OpenStream();
    }

    /// <summary>
    /// Both scale methods pass the wrapped value's own GetRight or GetTop result, together with the
    /// argument, to GetScaledAdvance.
    /// </summary>
    public float ScaleWidth(float value)
    {
        return GetValue().GetScaledAdvance(GetValue().GetRight(), value);
    }

    public float ScaleHeight(float value)
    {
        return GetValue().GetScaledAdvance(GetValue().GetTop(), value);
    }

    public int GetPageCount()
    {
        return GetValue().GetLeft();
    }
}

/*
 * Declares a named filter that reports whether it is enabled and encoded, holds byte data, and
 * applies itself to a graphics state.
 */
using DraneZo;

internal interface ContentFilter
{
    bool IsEnabled();

    bool IsEncoded();

    string GetName();

    byte[] GetData();

    void SetData(byte[] p0);

    int IndexOf(string p0);

    void Apply(IPdfGraphicsState p0);

    string ToString();
}

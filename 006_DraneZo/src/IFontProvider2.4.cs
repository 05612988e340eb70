/*
 * Font source contract that localizes names, loads resources or embedded data as bytes, and builds
 * a font handle from a family, size and style.
 */
using System.Drawing;

internal interface IFontProvider2
{
    string Localize(string name);
    byte[] LoadResource(string name);
    [SpecialMember(true)]
    byte[] LoadEmbedded(string name);
    FontHandle GetFont(string family, float size, FontStyle style);
}

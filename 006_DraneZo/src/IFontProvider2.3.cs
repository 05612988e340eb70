/*
 * Locates font paths and bytes by name and creates eij fonts from name, size and style.
 */
using System.Drawing;

internal interface IFontProvider2
{
    string GetFontPath(string name);

    byte[] GetFontData(string name);

    [elc(true)]
    byte[] GetEmbeddedFontData(string name);

    eij CreateFont(string name, float size, FontStyle style);
}

/*
 * Font source that gives scale information, a font size and a stream opened by font name.
 */
using System.IO;

internal interface IFontProvider
{
    IScaleProvider GetFontInfo();
    float GetFontSize();
    Stream OpenFontStream(string name);
}

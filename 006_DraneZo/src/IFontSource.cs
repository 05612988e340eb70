/*
 * Font source that gives metrics, a size, and streams opened by name.
 */
using System.IO;

internal interface IFontSource
{
    IScalarSource GetMetrics();
    float GetSize();
    Stream OpenStream(string name);
}

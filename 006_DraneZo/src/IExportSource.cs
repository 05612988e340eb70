/*
 * Supplies an export format, a float quality and streams opened by name.
 */
using System.IO;

internal interface IExportSource
{
    aaia GetFormat();

    float GetQuality();

    Stream OpenStream(string name);
}

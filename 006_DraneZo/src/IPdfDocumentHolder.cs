/*
 * Supplies a scale provider, a float scale and resource streams opened by name.
 */
using System.IO;

internal interface IPdfDocumentHolder
{
    IScaleProvider GetPage();
    float GetScale();
    Stream OpenResource(string name);
}

/*
 * Provides a font face, a scale factor and resource streams opened by name.
 */
using System.IO;

internal interface IResourceLoader
{
    IOpacitySource GetFontFace();
    float GetScale();
    System.IO.Stream OpenResource(string name);
}

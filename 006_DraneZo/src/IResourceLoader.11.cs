/*
 * Loads named text or bytes, with a Localizable cached byte variant, and creates FontHandle
 * instances.
 */
using System.ComponentModel;
using System.Drawing;

internal interface IResourceLoader
{
    string LoadText(string name);
    byte[] LoadBytes(string name);

    [Localizable(true)]
    byte[] LoadBytesCached(string name);

    FontHandle CreateFont(string family, float size, FontStyle style);
}

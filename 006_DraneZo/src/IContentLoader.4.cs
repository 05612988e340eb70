/*
 * Loads content from an open Stream or from a path, and exposes text through GetText.
 */
using System.IO;

internal interface IContentLoader
{
    string GetText();
    void Load(Stream stream);
    void Load(string path);
}

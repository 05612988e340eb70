/*
 * Gives text that is loaded from a Stream or from a string path.
 */
using System.IO;

internal interface ITextSource
{
    string GetText();
    void LoadFrom(Stream stream);
    void LoadFrom(string path);
}

/*
 * Holds text that can be loaded from a stream or a string and read back.
 */
using System.IO;

internal interface ITextContent
{
    string GetText();
    void Load(Stream stream);
    void Load(string text);
}

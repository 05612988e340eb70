/*
 * Text payload that loads from a stream or a string and returns its text.
 */
using System.IO;

internal interface IPayloadSource2
{
    string GetText();
    void Load(Stream stream);
    void LoadText(string text);
}

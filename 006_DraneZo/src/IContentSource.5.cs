/*
 * Content holder whose text is read as a string and set from either a stream or a string.
 */
using System.IO;

internal interface IContentSource
{
    string GetTextContent();
    void SetContent(Stream stream);
    void SetContent(string content);
}

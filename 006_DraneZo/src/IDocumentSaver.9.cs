/*
 * Saves a Document using yvq options and reports a file name.
 */
using DraneZo;

internal interface IDocumentSaver
{
    string GetFileName();
    void Save(Document document, yvq options);
}

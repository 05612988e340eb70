/*
 * Loads content from either a path string or a Stream, and hands back an IElementRef through
 * GetDocument.
 */
using System.IO;
using System.Xml.XPath;

internal interface IContentLoader
{
    IElementRef GetDocument();

    void Load(string p0);

    void Load(Stream p0);
}

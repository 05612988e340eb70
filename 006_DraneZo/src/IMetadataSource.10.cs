/*
 * Read-only title, author and subject strings, plus an INodeList2 of document info.
 */
using System.Drawing.Drawing2D;

internal interface IMetadataSource
{
    string GetTitle();

    string GetAuthor();

    string GetSubject();

    INodeList2 GetDocumentInfo();
}

/*
 * Document node that exposes its xkz host, its ttt settings and an IItemList scope.
 */
using System.Security;
using System.Security.Permissions;

internal interface IDocumentContext6 : IContentNode, PdfObject, IDocumentNode3
{
    xkz GetHost();
    ttt GetSettings();
    IItemList GetScope();
}

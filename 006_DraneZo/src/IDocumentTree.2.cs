/*
 * Gives read access to a document's root, catalog, page list, font factory, info and version
 * number.
 */
using System.Collections.Generic;

internal interface IDocumentTree
{
    zkp GetRoot();
    zlo GetCatalog();
    List<cdu> GetPages();
    FontFactory GetFontFactory();
    kle GetInfo();
    int GetVersion();
}

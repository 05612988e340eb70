/*
 * Exposes getters for a document's root, info, page list, metadata, outlines and page count.
 */
using System.Collections.Generic;

internal interface IDocumentModel
{
    pjv GetRoot();
    hqo GetInfo();
    List<ResolvedObject> GetPages();
    xom GetMetadata();
    qlg GetOutlines();
    int GetPageCount();
}

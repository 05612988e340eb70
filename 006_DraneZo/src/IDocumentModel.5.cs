/*
 * Contract for an object store of a PDF-like document: callers reach the info, catalog, page tree
 * and trailer, look objects up by key, enumerate objects, streams and references, and add or
 * remove objects.
 */
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[InteropTarget(InteropVersion.V1)]
internal interface IDocumentModel
{
    IDocInfo GetInfo();
    ICatalog GetCatalog();
    IPageTree GetPages();
    ITrailer GetTrailer();
    IPdfObject GetObject(IObjectKey key);
    IEnumerable<IPdfObject> GetAllObjects();
    IPdfObject GetRootObject();
    void AddObject(IPdfObject item);
    void RemoveObject(IPdfObject item, IObjectRef reference);
    void RemoveByKey(IObjectRef reference);
    IEnumerable<IStreamObject> GetStreams();
    IEnumerable<IReference> GetReferences();
}

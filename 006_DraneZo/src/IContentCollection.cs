/*
 * Adds a dvg item, appends or prepends lists of IDocumentNode5 nodes, and gets or sets an int
 * index.
 */
using System.Collections.Generic;

internal interface IContentCollection
{
    void Add(dvg p0);
    void AppendNodes(List<IDocumentNode5> p0);
    void PrependNodes(List<IDocumentNode5> p0);
    int GetIndex();
    void SetIndex(int p0);
}

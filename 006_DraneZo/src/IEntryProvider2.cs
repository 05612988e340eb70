/*
 * Walks a tree of entry providers through parent, root, owner, link, sibling and child-list
 * accessors.
 */
using System.Collections.Generic;

interface IEntryProvider2
{
    IPdfObject GetParent();
    IEntryProvider2 GetRoot();
    IParagraphState GetOwner();
    IResourceCatalog GetLink();
    List<IEntryProvider2> GetChildren();
    IParagraphState GetSibling();
}

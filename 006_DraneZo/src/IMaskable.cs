/*
 * Declares lookups from a node to its context, root, page, section, record, filtered ancestor and
 * children.
 */
using System.Collections.Generic;
internal interface IMaskable {
    INodeContainer GetContext();
    PageBase FindRoot();
    ICollectionItem GetCollectionItem();
    DraneZo.Page GetPage();
    IContentSource GetSection();
    IItemCollection2 GetRecord();
    Annotation2 FindAncestor(INodeFilter2 flags);
    List<IContentOperator> GetChildren();
}

/*
 * Page-building view that gives access to resources, annotations, contents, markup, the parent,
 * the Page itself and operator items, and can find an annotation from a vgo.
 */
using System.Collections.Generic;

internal interface IPageBuilder
{
    IPageCollectionHolder GetResources2();
    qfs GetAnnotations2();
    IResourceHolder2 GetContents();
    DraneZo.Page GetPage();
    aajh GetMarkup();
    IHierarchical GetParent();
    IAnnotation Find(vgo p0);
    List<IOperatorInfo> GetItems2();
}

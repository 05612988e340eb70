/*
 * Enumerable page-tree collection with a settable kw root, an lnt item array and selection by
 * name.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IFieldCollection3 : IPageTree, IXmlNodeHolder, ITypedList, IEnumerable<IPageTree>, IEnumerable
{
    kw GetRoot2();
    void SetRoot(kw root);
    lnt[] GetItems2();
    void Select(string name);
}

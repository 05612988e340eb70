using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A dictionary node with a kind, two element groups and a count.
/// </summary>
internal interface IGroupDictionary : IObjectDictionary, IDocumentNode2, IDocumentNode, IEnumerable<KeyValuePair<string, IDocumentNode2>>, IEnumerable
{
    INamedValue GetKind();

    IElementGroup GetFirstGroup();

    IElementGroup GetSecondGroup();

    IntegerValue2 GetCount();
}

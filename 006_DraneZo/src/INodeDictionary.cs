/*
 * String-keyed enumerable of IDomElement values that is also a style map, DOM element and object
 * node, with ten accessors that each return an ITreeNode2 and a Remove method taking a string key.
 */
using System.Collections;
using System.Collections.Generic;

interface INodeDictionary : IStyleMap, IDomElement, IObjectNode, IEnumerable<KeyValuePair<string, IDomElement>>, IEnumerable
{
    ITreeNode2 GetFirst();

    ITreeNode2 GetLast();

    ITreeNode2 GetNext();

    ITreeNode2 GetPrevious();

    ITreeNode2 GetActive();

    ITreeNode2 GetDefault();

    ITreeNode2 GetCurrent();

    ITreeNode2 GetSelected();

    ITreeNode2 GetHovered();

    ITreeNode2 GetFocused();

    void Remove(string key);
}

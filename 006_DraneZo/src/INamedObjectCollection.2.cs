using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keyed, enumerable collection of dictionary items that returns INodeTree2 views of all entries,
/// keys, values, or entries of one kind such as arrays or numbers, and removes by key.
/// </summary>
internal interface INamedObjectCollection : IAttributeTable, IDictionaryItem, ISceneNode, IEnumerable<KeyValuePair<string, IDictionaryItem>>, IEnumerable
{
    INodeTree2 GetAll();
    INodeTree2 GetKeys();
    INodeTree2 GetValues();
    INodeTree2 GetArrays();
    INodeTree2 GetDictionaries();
    INodeTree2 GetStreams();
    INodeTree2 GetNames();
    INodeTree2 GetStrings();
    INodeTree2 GetNumbers();
    INodeTree2 GetReferences();
    void Remove(string key);
}

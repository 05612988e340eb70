/*
 * Declares collection and lookup contracts for named nodes, keyed entries, code-indexed tables and
 * item lists. On the node side, IEntryCollection2 extends INamedNode and indexes its children by
 * string key. On the table side, ITable maps uint keys to entries, and IGlyphMap extends it with
 * conversions between codes and integer indexes. The remaining interfaces cover counted item
 * lists, registries, resetting and state holders.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IEntryCollection2 : IItemList2, IEnumerable<INamedNode>, IEnumerable, IParentNode, INamedNode, IXmlNodeHolder
{
    /// <summary>
    /// IndexerName fixes the indexer's metadata name as Item, which is the property name other .NET
    /// languages see.
    /// </summary>
    [IndexerName("Item")]
    INamedNode this[string key] { get; }
}

internal interface INamedNode : IXmlNodeHolder
{
    IParentNode GetParent();

    ParsedNode GetOwner();

    NodeItem GetItem();

    NodeItem[] GetItems();

    bool IsActive();

    void SetItem(NodeItem item);

    void SetName(string name);
}

/// <summary>
/// TryGet reports a missing key through its bool result and out parameter. Add returns a
/// KeyedEntry.
/// </summary>
internal interface IKeyedCollection : IEnumerable<KeyValuePair<string, KeyedEntry>>, IEnumerable
{
    KeyedEntry Add(string key, KeyedEntry entry);

    void Remove(string key);

    KeyedEntry Get(string key);

    bool TryGet(string key, out KeyedEntry entry);

    int GetCount();

    IEnumerable<KeyedEntry> GetValues();
}

/// <summary>
/// IndexOf returns a single key while GetKeysFor returns a list, so one entry can sit under several
/// keys.
/// </summary>
internal interface ITable
{
    TableEntry GetEntry(uint key);

    uint IndexOf(TableEntry entry);

    List<uint> GetKeysFor(TableEntry entry);

    List<uint> GetKeys();

    void Set(uint key, TableEntry entry);

    void Clear();

    void Compact();

    void Rebuild();

    bool Contains(uint key);

    int CountOf(uint key);

    bool IsFree(uint key);

    int GetCount();

    void Flush();
}

internal interface IGlyphMap : ITable
{
    int GetIndex(uint code);

    uint GetCode(int index);

    List<uint> GetCodes(int index);

    void Map(uint code, int value);

    /// <summary>
    /// The overload is picked by the argument's static type. Map(code, 'A') binds to the char form,
    /// not the int form, even though 'A' converts to 65.
    /// </summary>
    void Map(uint code, uint value);

    void Map(uint code, char value);

    void Map(uint code, long value);
}

internal interface INameTable
{
    int GetWidth(uint code);

    string GetName(uint code, int index);

    string GetName(uint code);

    uint GetCode(string name, int index);

    int GetOrdinal(string name);

    uint GetCode(string name);
}

internal interface IItemList
{
    void AddItem(ListItem item);

    /// <summary>
    /// Unlike AddItem, which takes a single ListItem, the range methods take lists of PdfObject.
    /// </summary>
    void AddRange(List<PdfObject> items);

    void RemoveRange(List<PdfObject> items);

    int GetCount();

    void SetCount(int count);
}

internal interface IItemCollection5
{
    void SetEnabled(bool enabled);

    int GetCount();

    [IndexerName("Item")]
    INamedItemList2 this[int index] { get; }

    INamedItemList2 Lookup(string name);
}

internal interface IRegistry2
{
    void Register(Dictionary<int, IPropertySource> sources);

    void Register(Dictionary<int, IIndexList> lists);
}

internal interface IResettable3<T> where T : class
{
    void Reset();
}

internal interface IStateHolder
{
    object GetTag();

    object GetState();

    IList<IValueWrapper> GetItems();

    void SetItems(IList<IValueWrapper> items);
}

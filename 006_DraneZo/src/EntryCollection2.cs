/*
 * Keeps named renderable entries, each keyed by its Name(). They can be filled from an item array
 * or from the child elements of an XML stream, and written back out as an XML document. The
 * entries dictionary is the only store: GetItems, Find, the enumerator and GetCount read it
 * directly. The integer indexer instead goes through a cached key list, which AddRange, RemoveKeys
 * and Clear mark as stale.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Xml;

internal abstract class EntryCollection2 : IEnumerable<string>, IEnumerable
{
    /// <summary>
    /// Snapshot of the keys used by the integer indexer; it stays null until the first indexer call
    /// and is rebuilt only while keysChanged is true.
    /// </summary>
    private List<string> keyOrder;

    private XmlDocument document;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string title;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string path;

    /// <summary>
    /// Entries are keyed by their Name(): AddRange lets a later entry with the same name replace
    /// the earlier one, while Dictionary.Add in Load throws on a repeated name.
    /// </summary>
    private readonly Dictionary<string, IRenderable> entries = new OrderedDictionary<string, IRenderable>();

    /// <summary>
    /// Starts true so the first indexer call builds keyOrder, which also covers entries added by
    /// Load, since Load never sets this flag.
    /// </summary>
    private bool keysChanged = true;

    internal EntryCollection2(params IRenderable[] items)
    {
        // A null array leaves the collection empty instead of failing inside AddRange.
        if (items == null)
        {
            return;
        }
        AddRange(items);
    }

    internal EntryCollection2(string path)
    {
        SetPath(path);
    }

    internal EntryCollection2(string path, Stream stream)
        : this(path)
    {
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.Load(stream);
        Load(xmlDocument.DocumentElement);
    }

    internal string GetTitle()
    {
        return title;
    }

    internal void SetTitle(string value)
    {
        title = value;
    }

    internal string GetPath()
    {
        return path;
    }

    internal void SetPath(string value)
    {
        path = value;
    }

    internal IRenderable[] GetItems()
    {
        // Copies the values into a new array, so changing the returned array leaves the collection
        // unchanged.
        return new List<IRenderable>(entries.Values).ToArray();
    }

    private void Load(XmlElement element)
    {
        foreach (XmlNode node in element)
        {
            string name = node.LocalName;
            IRenderable entry = null;
            if (name == StringDecoder2.GetString(1580365708))
            {
                entry = new GroupNode3(node);
            }
            else if (name == StringDecoder2.GetString(1581238599))
            {
                entry = new FontObject(node);
            }
            else if (name == StringDecoder2.GetString(1581244699))
            {
                entry = new SerializableGroup(node);
            }
            // Child nodes whose local name matches none of the three names are skipped without
            // error.
            if (entry != null)
            {
                entries.Add(entry.Name(), entry);
            }
        }
    }

    internal void Save(Stream stream, bool force)
    {
        // Nothing is written only when all three hold: no entries, no force and no path; any
        // single one of these lets the save go ahead.
        if (entries.Count == 0 && !force && string.IsNullOrEmpty(GetPath()))
        {
            return;
        }
        // The document is built only when none exists yet; after that the cached document is
        // written as is, so entries added or removed later do not reach the stream.
        if (document == null)
        {
            document = new XmlDocument();
            SvgParser.AppendXmlDeclaration(document);
            XmlElement root = document.CreateElement(StringDecoder2.GetString(1580242023), StringDecoder2.GetString(1580241949));
            root.SetAttribute(StringDecoder2.GetString(1580241933), StringDecoder2.GetString(1580241949));
            root.SetAttribute(StringDecoder2.GetString(1580242715), StringDecoder2.GetString(1580242731));
            root.SetAttribute(StringDecoder2.GetString(1580465500), StringDecoder2.GetString(1580714760));
            root.SetAttribute(StringDecoder2.GetString(1580242156), StringDecoder2.GetString(1580242172));
            root.SetAttribute(StringDecoder2.GetString(1580242069), StringDecoder2.GetString(1580242086));
            root.SetAttribute(StringDecoder2.GetString(1580670036), StringDecoder2.GetString(1580726572));
            document.AppendChild(root);
            foreach (string key in entries.Keys)
            {
                INamed3 entry = entries[key];
                root.AppendChild(((XmlSourceNode)(object)entry).CreateXmlNode(document));
            }
        }
        document.Save(stream);
    }

    internal IRenderable Find(string key)
    {
        // A missing key gives null rather than an exception.
        if (!entries.TryGetValue(key, out var value))
        {
            return null;
        }
        return value;
    }

    internal void AddRange(IRenderable[] items)
    {
        foreach (IRenderable item in items)
        {
            entries[item.Name()] = item;
        }
        keysChanged = true;
    }

    public void RemoveKeys(string[] keys)
    {
        if (keys != null)
        {
            foreach (string key in keys)
            {
                if (entries.ContainsKey(key))
                {
                    entries.Remove(key);
                }
            }
            // Set whenever a non-null array is passed, even if no key was present, which only
            // costs one extra rebuild of the snapshot.
            keysChanged = true;
        }
    }

    [System.Runtime.CompilerServices.IndexerName("Item")]
    internal IRenderable this[int index]
    {
        get
        {
            // Brings the key snapshot up to date first; an index outside 0 to Count-1 throws from
            // the list, so with three entries this[3] fails.
            RefreshKeyOrder();
            IRenderable result = entries[keyOrder[index]];
            return result;
        }
    }

    public IEnumerator<string> GetEnumerator()
    {
        return entries.Keys.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    private void RefreshKeyOrder()
    {
        if (!keysChanged)
        {
            return;
        }
        keyOrder = new List<string>(entries.Keys);
        keysChanged = false;
    }

    internal int GetCount()
    {
        return entries.Count;
    }

    /// <summary>
    /// keysChanged is set here, so the cached keyOrder is rebuilt on the next indexer call.
    /// </summary>
    internal void Clear()
    {
        entries.Clear();
        keysChanged = true;
    }
}

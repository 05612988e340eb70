/// <summary>
/// Keeps configuration items keyed by their description, loads them from an XML stream and writes
/// them back as an XML document. Loading maps each child of the root to one of three item types by
/// local name and skips other nodes. Adding, removing and lookup share one dictionary. Access by
/// position goes through a key list rebuilt only after it is marked dirty. Save rebuilds the whole
/// XML tree from the current items each time.
/// </summary>
internal abstract class XmlConfigCollection : System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable
{
    private System.Collections.Generic.List<string> orderedKeys;
    private System.Xml.XmlDocument document;
    private string title;
    private string sourcePath;
    private readonly System.Collections.Generic.Dictionary<string, ConfigItemBase> items = new OrderedDictionary2<string, ConfigItemBase>();
    private bool keysDirty = true;

    internal XmlConfigCollection(params ConfigItemBase[] configItems)
    {
        // A null array leaves the collection empty instead of failing.
        if (configItems == null)
        {
            return;
        }
        AddItems(configItems);
    }

    internal XmlConfigCollection(string path)
    {
        SetSourcePath(path);
    }

    internal XmlConfigCollection(string path, System.IO.Stream stream) : this(path)
    {
        // The path is already stored by the chained constructor; with XmlResolver null, no
        // external resources named in the XML are fetched.
        System.Xml.XmlDocument loaded = new System.Xml.XmlDocument();
        loaded.XmlResolver = null;
        loaded.Load(stream);
        LoadItems(loaded.DocumentElement);
    }

    internal string GetTitle()
    {
        return title;
    }

    internal void SetTitle(string value)
    {
        title = value;
    }

    internal string GetSourcePath()
    {
        return sourcePath;
    }

    internal void SetSourcePath(string value)
    {
        sourcePath = value;
    }

    internal ConfigItemBase[] GetItems()
    {
        // Returns a new array, so changing it does not touch the collection.
        return new System.Collections.Generic.List<ConfigItemBase>(items.Values).ToArray();
    }

    private void LoadItems(System.Xml.XmlElement root)
    {
        foreach (System.Xml.XmlNode node in root)
        {
            string name = node.LocalName;
            ConfigItemBase item = null;
            if (name == StringTable5.Lookup(-844903987))
            {
                item = new ChainBase(node);
            }
            else if (name == StringTable5.Lookup(-844209463))
            {
                item = new ItemLoaderB(node);
            }
            else if (name == StringTable5.Lookup(-844219747))
            {
                item = new BlockElement2(node);
            }
            if (item != null)
            {
                // Add throws ArgumentException when two elements give the same description, unlike
                // AddItems, which replaces.
                items.Add(item.GetDescription(), item);
            }
        }
    }

    internal void Save(System.IO.Stream stream, bool force)
    {
        // An empty collection with no force and no source path writes nothing, leaving the stream
        // untouched.
        if (items.Count == 0 && !force && string.IsNullOrEmpty(GetSourcePath()))
        {
            return;
        }
        // The tree is rebuilt on every save from the current items.
        document = null;
        if (document == null)
        {
            document = new System.Xml.XmlDocument();
            XpsParsingHelpers.AppendXmlDeclaration(document);
            // The root name, its namespace and the attribute pairs all come from the string table.
            System.Xml.XmlElement root = document.CreateElement(StringTable5.Lookup(-845076424), StringTable5.Lookup(-845076254));
            root.SetAttribute(StringTable5.Lookup(-845076270), StringTable5.Lookup(-845076254));
            root.SetAttribute(StringTable5.Lookup(-845075988), StringTable5.Lookup(-845075972));
            root.SetAttribute(StringTable5.Lookup(-844998924), StringTable5.Lookup(-844731797));
            root.SetAttribute(StringTable5.Lookup(-845076303), StringTable5.Lookup(-845076159));
            root.SetAttribute(StringTable5.Lookup(-845076118), StringTable5.Lookup(-845076217));
            root.SetAttribute(StringTable5.Lookup(-844710750), StringTable5.Lookup(-844736497));
            document.AppendChild(root);
            foreach (string key in items.Keys)
            {
                IDescribable item = items[key];
                // Each item must also be a CloneResult, or this cast throws InvalidCastException.
                root.AppendChild(((CloneResult)(object)item).__n5c273cee886207084dd63111(document));
            }
        }
        document.Save(stream);
    }

    internal ConfigItemBase FindItem(string name)
    {
        ConfigItemBase item;
        if (items.TryGetValue(name, out item))
        {
            return item;
        }
        return null;
    }

    internal void AddItems(ConfigItemBase[] configItems)
    {
        foreach (ConfigItemBase item in configItems)
        {
            // The indexer replaces an item with the same description, so the last one given wins.
            items[item.GetDescription()] = item;
        }
        keysDirty = true;
    }

    public void RemoveItems(string[] names)
    {
        if (names == null)
        {
            return;
        }
        // Names not present are ignored.
        foreach (string name in names)
        {
            if (items.ContainsKey(name))
            {
                items.Remove(name);
            }
        }
        keysDirty = true;
    }

    internal ConfigItemBase this[int index]
    {
        get
        {
            // RefreshKeys copies the keys only when keysDirty is set, which the field default,
            // AddItems and RemoveItems do; an index outside the list throws
            // ArgumentOutOfRangeException.
            RefreshKeys();
            return items[orderedKeys[index]];
        }
    }

    public System.Collections.Generic.IEnumerator<string> GetEnumerator()
    {
        return items.Keys.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    private void RefreshKeys()
    {
        if (!keysDirty)
        {
            return;
        }
        orderedKeys = new System.Collections.Generic.List<string>(items.Keys);
        keysDirty = false;
    }

    internal int GetCount()
    {
        return items.Count;
    }

    internal void ClearItems()
    {
        items.Clear();
    }
}

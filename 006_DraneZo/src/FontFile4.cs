/// <summary>
/// Keeps an ordered list of font entries beside a key-to-entry dictionary, along with an owner, an
/// id or a name and index, and a dirty flag. AddItem fills both collections together and refuses
/// repeated keys. Key lookups and character masking go through the dictionary, while ReplaceItems
/// rewrites only the list.
/// </summary>
internal class FontFile4
{
    #region Fields
    internal FontFileInfo Owner;
    protected System.Collections.Generic.List<SoftFontEntry> Items = new System.Collections.Generic.List<SoftFontEntry>();
    protected System.Collections.Generic.Dictionary<int, SoftFontEntry> ItemsByKey = new System.Collections.Generic.Dictionary<int, SoftFontEntry>();
    private int id;
    private string name;
    private int index;
    private int addedCount;
    private bool isDirty;
    #endregion

    #region Constructors
    public FontFile4(FontFileInfo owner, int id)
    {
        Owner = owner;
        this.id = id;
    }

    public FontFile4(FontFileInfo owner, string name)
    {
        Owner = owner;
        this.name = name;
    }

    public FontFile4(FontFileInfo owner, string name, int index)
    {
        Owner = owner;
        this.name = name;
        this.index = index;
    }
    #endregion

    #region Public/Internal Methods
    public virtual FontFileInfo GetOwner()
    {
        return Owner;
    }

    public virtual int GetId()
    {
        return id;
    }

    /// <summary>
    /// Returns the live list itself, so changes made by the caller show up here.
    /// </summary>
    public System.Collections.Generic.IList<SoftFontEntry> GetItems()
    {
        return Items;
    }

    public void ReplaceItems(System.Collections.Generic.IList<SoftFontEntry> items)
    {
        Items.Clear();
        foreach (SoftFontEntry item in items)
        {
            Items.Add(item);
        }
    }

    /// <summary>
    /// Returns null both for a missing key and for a key that was added with a null entry.
    /// </summary>
    public virtual SoftFontEntry GetItemByKey(int key)
    {
        if (!ItemsByKey.ContainsKey(key))
        {
            return null;
        }

        return ItemsByKey[key];
    }

    /// <summary>
    /// A key that is already present makes the call do nothing. A null entry is still stored under
    /// its key but is not counted in addedCount.
    /// </summary>
    public virtual void AddItem(SoftFontEntry item, int key)
    {
        if (!ItemsByKey.ContainsKey(key))
        {
            Items.Add(item);
            ItemsByKey.Add(key, item);

            if (item != null)
            {
                addedCount++;
            }
        }
    }

    public string GetName()
    {
        return name;
    }

    public int GetIndex()
    {
        return index;
    }

    public int GetAddedCount()
    {
        return addedCount;
    }
    #endregion

    #region Internal Methods
    internal bool GetIsDirty()
    {
        return isDirty;
    }

    internal void SetIsDirty(bool value)
    {
        isDirty = value;
    }

    /// <summary>
    /// Each char is used as an int key, so 'B' is looked up as 66. Chars with no entry are
    /// overwritten with a space in the caller's own array, which is also the array returned.
    /// </summary>
    internal char[] MaskUnmappedChars(char[] chars)
    {
        for (int position = 0 ; position < chars.Length ; position++)
        {
            if (!ItemsByKey.ContainsKey(chars[position]))
            {
                chars[position] = ' ';
            }
        }

        return chars;
    }
    #endregion
}

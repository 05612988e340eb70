/*
 * Holds control items keyed by their own key and named resource tokens under a parent token, and
 * registers itself with that parent on construction. MergeNames builds a table from every item's
 * process options, mapping each option name to its value, and the first occurrence of a name wins.
 * Lookups give null for unknown keys, and ContainsMatch asks each item in turn.
 */
using System.Linq;

internal sealed class ResourceCollection : ActionBase3
{
    private System.Collections.Hashtable mergedNames;

    private System.Collections.Hashtable resources;

    private KeywordToken43 parentToken;

    public System.Collections.Hashtable ItemsByKey;

    public ResourceCollection(ActionBase3 parent, AttributeMap attributes, string name) : base(parent, attributes, name)
    {
        ItemsByKey = new System.Collections.Hashtable();
        resources = new System.Collections.Hashtable();
        // The cast through object throws InvalidCastException unless parent is a KeywordToken43;
        // registration happens before mergedNames is created.
        parentToken = (KeywordToken43)(object)parent;
        parentToken.__n3a355e0d07954eb3addbf61d(this);
        mergedNames = new System.Collections.Hashtable();
    }

    public void AddResource(string name, KeywordToken34 token)
    {
        // Hashtable.Add throws ArgumentException for a duplicate or null key, so each resource
        // name and item key can be added only once.
        resources.Add(name, token);
    }

    public void AddItem(ControlItem item)
    {
        ItemsByKey.Add(item.__n7be6bc78d12db73ce5d19f90(), item);
    }

    public void MergeNames()
    {
        foreach (System.Collections.DictionaryEntry entry in ItemsByKey)
        {
            ControlItem item = entry.Value as ControlItem;
            System.Collections.Hashtable options = item.__n34fdc802b422453b43b54f3d();
            foreach (System.Collections.DictionaryEntry option in options)
            {
                ProcessOptions process = option.Value as ProcessOptions;
                if (mergedNames.ContainsKey(process.__nfd1d2b5846c34587ace1b330()))
                {
                    continue;
                }

                mergedNames.Add(process.__nfd1d2b5846c34587ace1b330(), process.__n88d77d2caa296b856727ec5f());
            }
        }
    }

    public override void Initialize()
    {
        cqmx(this);
    }

    public override void SetOwner(ChangeArgs owner)
    {
        cqmt = owner;
    }

    public override string GetTypeName()
    {
        return StringTable5.Lookup(-844727159);
    }

    public KeywordToken34 FindResource(string name)
    {
        return (KeywordToken34)resources[name];
    }

    public ControlItem FindItem(string key)
    {
        return (ControlItem)ItemsByKey[key];
    }

    public bool ContainsMatch(string text)
    {
        // Stops at the first item that matches; an empty collection gives false.
        foreach (ControlItem item in ItemsByKey.Values)
        {
            if (item.__nd397570ae83e4ebeafd1022c(text))
            {
                return true;
            }
        }

        return false;
    }
}

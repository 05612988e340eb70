using System.Collections;
using System.Diagnostics;

/// <summary>
/// Maps generated ids such as "part1" to NamedResourceInfo entries. Entries are indexed both by id
/// and by the normalized request name, so repeated requests share one id. Enumeration and Count
/// cover the id index.
/// </summary>
internal sealed class ReferenceTable : IEnumerable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly string root;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly EntryMap byId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly EntryMap byRequest;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int nextId = 1;

    public ReferenceTable(string root)
    {
        this.root = root;
        byId = new EntryMap(true);
        byRequest = new EntryMap(false);
    }

    public string Intern(string uri, string contentType, bool treatAsDir)
    {
        // A directory request gets the "dir/" prefix and escaping only when it is fully qualified;
        // any other request is combined with the root.
        if (treatAsDir)
        {
            if (PathUtility.IsFullyQualified(contentType))
            {
                contentType = "dir/" + contentType;
                contentType = PathUtility.EscapeIfNeeded(contentType);
            }
        }
        else
        {
            contentType = BaseCollection.Combine(root, contentType);
        }

        NamedResourceInfo value = (NamedResourceInfo)byRequest[contentType];
        if (value != null)
        {
            return value.GetKey();
        }

        // New ids count up from part1. A request that is already present returns its id without
        // using up a number.
        string text = string.Format("part{0}", nextId);
        nextId++;
        Add(text, uri, contentType, treatAsDir);
        return text;
    }


    public void Add(string id, string uri, string reqName, bool treatAsDir)
    {
        NamedResourceInfo info = new NamedResourceInfo(id, uri, reqName, treatAsDir);
        byId[id] = info;
        byRequest[reqName] = info;
    }


    public NamedResourceInfo Lookup(string id)
    {
        return (NamedResourceInfo)byId[id];
    }

    public NamedResourceInfo FindEntry(string uri)
    {
        // Linear scan that compares each display name with the argument. The first match wins, and
        // the result is null when nothing matches.
        foreach (NamedResourceInfo value in byId.GetValueList())
        {
            if (value.GetDisplayName() == uri)
            {
                return value;
            }
        }

        return null;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return byId.GetValueList().GetEnumerator();
    }

    public int Count()
    {
        return byId.Count;
    }

    public string TableName()
    {
        return root;
    }
}

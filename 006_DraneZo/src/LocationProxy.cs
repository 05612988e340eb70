/// <summary>
/// Exposes the parts of the active document's URL under the tag names given on each member. Reads
/// and writes go through a Url looked up afresh on every access. GetUrl goes from the stored window
/// through its browser context to the active document, so each property reflects whichever document
/// is active at that moment. Assign and Replace both just set Href, and ToString returns Href.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("Location")]
[Scope(ElementKind.Location)]
internal sealed class LocationProxy : ObservableModel
{
    private BrowserWindow2 _window;

    [Tag("href")]
    public string Href
    {
        get
        {
            return GetUrl().Href;
        }
        set
        {
            // Each setter fetches the Url and then sets the part on it, with no separate
            // store-back here. The change reaches the document only if the resolver hands out the
            // document's own Url object.
            Url url = GetUrl();
            url.Href = value;
        }
    }

    [Tag("origin")]
    public string Origin
    {
        get
        {
            return GetUrl().Origin;
        }
    }

    [Tag("protocol")]
    public string Protocol
    {
        get
        {
            return GetUrl().Protocol;
        }
        set
        {
            Url url = GetUrl();
            url.Protocol = value;
        }
    }

    [Tag("host")]
    public string Host
    {
        get
        {
            return GetUrl().Host;
        }
        set
        {
            Url url = GetUrl();
            url.Host = value;
        }
    }

    [Tag("hostname")]
    public string Hostname
    {
        get
        {
            return GetUrl().Hostname;
        }
        set
        {
            Url url = GetUrl();
            url.Hostname = value;
        }
    }

    [Tag("port")]
    public string Port
    {
        get
        {
            return GetUrl().Port;
        }
        set
        {
            Url url = GetUrl();
            url.Port = value;
        }
    }

    [Tag("pathname")]
    public string Pathname
    {
        get
        {
            return GetUrl().Pathname;
        }
        set
        {
            Url url = GetUrl();
            url.Pathname = value;
        }
    }

    [Tag("search")]
    public string Search
    {
        get
        {
            return GetUrl().Search;
        }
        set
        {
            Url url = GetUrl();
            url.Search = value;
        }
    }

    [Tag("hash")]
    public string Hash
    {
        get
        {
            return GetUrl().Hash;
        }
        set
        {
            Url url = GetUrl();
            url.Hash = value;
        }
    }

    internal LocationProxy(BrowserWindow2 window)
    {
        _window = window;
    }

    /// <summary>
    /// Nothing is cached, so a setter and a following getter can see different Url objects if the
    /// active document changed between them.
    /// </summary>
    private Url GetUrl()
    {
        return DomDocument.DocumentAccessors.GetResolver(_window.GetBrowserContext().ActiveDocument);
    }

    [Tag("assign")]
    public void Assign(string url)
    {
        Href = url;
    }

    /// <summary>
    /// Behaves exactly like Assign; nothing in this class distinguishes a replace from an assign.
    /// </summary>
    [Tag("replace")]
    public void Replace(string url)
    {
        Href = url;
    }

    [Tag("reload")]
    public void Reload()
    {
    }

    public override string ToString()
    {
        return Href;
    }
}

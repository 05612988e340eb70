/// <summary>
/// Script-visible anchor element that exposes its attributes as string properties and keeps a
/// parsed URL in the url field, kept in step with the href attribute. UpdateUrl builds that URL by
/// resolving href against the owner document's base URI, and sets or clears the HasUrl flag to
/// match. Each URL-part getter calls ReinitializeUrl first, so it reads a freshly parsed URL. Each
/// URL-part setter changes the parsed URL and then writes its full Href back into the href
/// attribute, so the attribute and the parts agree. When href is missing or cannot be parsed, the
/// part getters return fallbacks and the setters do nothing.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("HTMLAnchorElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class FontLinkEntry : HtmlElement {
    /// <summary>
    /// Created once in the constructor from the rel attribute and returned as the same instance
    /// every time.
    /// </summary>
    private readonly TokenList relList;
    /// <summary>
    /// Null when href is absent or fails to parse. Every URL-part property checks for null before
    /// using it.
    /// </summary>
    private Hyperlink2 url;
    internal FontLinkEntry(ElementContext2 context, DocumentContext document) : base(context, document) {
        relList = BindingHelper.CreateTokenList(this, AttributeNames.AttributeNames.Rel);
        // Parse href at construction so that URL properties work before any attribute change
        // arrives.
        UpdateUrl();
    }
    [DomName("relList")]
    public TokenList RelList {
        get {
            return relList;
        }
    }
    [DomName("accessKey")]
    public string AccessKey {
        get {
            return GetStyleValue(AttributeNames.AttributeNames.AccessKey, string.Empty);
        }
        set {
            SetStyleValue(AttributeNames.AttributeNames.AccessKey, value);
        }
    }
    [DomName("charset")]
    public string Charset {
        get {
            return GetStyleValue(AttributeNames.AttributeNames.Charset, string.Empty);
        }
        set {
            SetStyleValue(AttributeNames.AttributeNames.Charset, value);
        }
    }
    [DomName("coords")]
    public string Coords {
        get {
            return GetStyleValue(AttributeNames.AttributeNames.Coords, string.Empty);
        }
        set {
            SetStyleValue(AttributeNames.AttributeNames.Coords, value);
        }
    }
    [DomName("href")]
    public string Href {
        get {
            ReinitializeUrl();
            // An unparseable or missing href falls back to the raw attribute text, or to empty, so
            // an invalid value still reads back as written. A parsed URL returns its serialized
            // form instead.
            if (url == null) {
                return GetStyleValue(AttributeNames.AttributeNames.Href, string.Empty);
            }
            return url.Href;
        }
        set {
            SetStyleValue(AttributeNames.AttributeNames.Href, value);
        }
    }
    [DomName("hreflang")]
    public string Hreflang {
        get {
            return GetStyleValue(AttributeNames.AttributeNames.Hreflang, string.Empty);
        }
        set {
            SetStyleValue(AttributeNames.AttributeNames.Hreflang, value);
        }
    }
    [DomName("name")]
    public string Name {
        get {
            return GetStyleValue(AttributeNames.AttributeNames.Name, string.Empty);
        }
        set {
            SetStyleValue(AttributeNames.AttributeNames.Name, value);
        }
    }
    [DomName("rel")]
    public string Rel {
        get {
            return GetStyleValue(AttributeNames.AttributeNames.Rel, string.Empty);
        }
        set {
            SetStyleValue(AttributeNames.AttributeNames.Rel, value);
        }
    }
    [DomName("rev")]
    public string Rev {
        get {
            return GetStyleValue(AttributeNames.AttributeNames.Rev, string.Empty);
        }
        set {
            SetStyleValue(AttributeNames.AttributeNames.Rev, value);
        }
    }
    [DomName("shape")]
    public string Shape {
        get {
            return GetStyleValue(AttributeNames.AttributeNames.Shape, string.Empty);
        }
        set {
            SetStyleValue(AttributeNames.AttributeNames.Shape, value);
        }
    }
    /// <summary>
    /// Write-only: only a setter is defined, which stores the integer as the attribute value.
    /// </summary>
    [DomName("tabIndex")]
    public int TabIndex {
        set {
            SetStyleValue(AttributeNames.AttributeNames.TabIndex, value);
        }
    }
    [DomName("target")]
    public string Target {
        get {
            return GetStyleValue(AttributeNames.AttributeNames.Target, string.Empty);
        }
        set {
            SetStyleValue(AttributeNames.AttributeNames.Target, value);
        }
    }
    [DomName("type")]
    public string Type {
        get {
            return GetStyleValue(AttributeNames.AttributeNames.Type, string.Empty);
        }
        set {
            SetStyleValue(AttributeNames.AttributeNames.Type, value);
        }
    }
    [DomName("origin")]
    public string Origin {
        get {
            ReinitializeUrl();
            if (url != null) {
                return url.Origin;
            }
            return string.Empty;
        }
    }
    [DomName("protocol")]
    public string Protocol {
        get {
            ReinitializeUrl();
            if (url != null) {
                return url.Protocol;
            }
            // With no parsed URL, the fallback is a fixed string-table value rather than the empty
            // string the other parts return.
            return StringTable5.Lookup(-844756051);
        }
        set {
            ReinitializeUrl();
            // With no parsed URL, the assignment is dropped silently and href is left as it is.
            if (url == null) {
                return;
            }
            url.Protocol = value;
            // Write the re-serialized URL back so that later reads of href and of the other parts
            // reflect the change.
            SetStyleValue(AttributeNames.AttributeNames.Href, url.Href);
        }
    }
    [DomName("username")]
    public string Username {
        get {
            ReinitializeUrl();
            if (url != null) {
                return url.Username;
            }
            return string.Empty;
        }
        set {
            ReinitializeUrl();
            // The username is left unchanged when the validator reports that this URL cannot carry
            // credentials.
            if (url == null || Hyperlink2.UrlValidator.CannotHaveCredentials(url)) {
                return;
            }
            url.Username = value;
            SetStyleValue(AttributeNames.AttributeNames.Href, url.Href);
        }
    }
    [DomName("password")]
    public string Password {
        get {
            ReinitializeUrl();
            if (url != null) {
                return url.Password;
            }
            return string.Empty;
        }
        set {
            ReinitializeUrl();
            if (url == null || Hyperlink2.UrlValidator.CannotHaveCredentials(url)) {
                return;
            }
            url.Password = value;
            SetStyleValue(AttributeNames.AttributeNames.Href, url.Href);
        }
    }
    [DomName("host")]
    public string Host {
        get {
            ReinitializeUrl();
            if (url != null) {
                return url.Host;
            }
            return string.Empty;
        }
        set {
            ReinitializeUrl();
            // Host changes are ignored for URLs with an opaque path. Such URLs have no host
            // component to replace.
            if (url == null || Hyperlink2.UrlValidator.HasOpaquePath(url)) {
                return;
            }
            url.Host = value;
            SetStyleValue(AttributeNames.AttributeNames.Href, url.Href);
        }
    }
    [DomName("hostname")]
    public string Hostname {
        get {
            ReinitializeUrl();
            if (url != null) {
                return url.Hostname;
            }
            return string.Empty;
        }
        set {
            ReinitializeUrl();
            if (url == null || Hyperlink2.UrlValidator.HasOpaquePath(url)) {
                return;
            }
            url.Hostname = value;
            SetStyleValue(AttributeNames.AttributeNames.Href, url.Href);
        }
    }
    [DomName("port")]
    public string Port {
        get {
            ReinitializeUrl();
            if (url != null) {
                return url.Port;
            }
            return string.Empty;
        }
        set {
            ReinitializeUrl();
            // Port assignment is guarded by the same credentials check as username and password,
            // not by the opaque-path check.
            if (url == null || Hyperlink2.UrlValidator.CannotHaveCredentials(url)) {
                return;
            }
            url.Port = value;
            SetStyleValue(AttributeNames.AttributeNames.Href, url.Href);
        }
    }
    [DomName("pathname")]
    public string Pathname {
        get {
            ReinitializeUrl();
            if (url != null) {
                return url.Pathname;
            }
            return string.Empty;
        }
        set {
            ReinitializeUrl();
            if (url == null || Hyperlink2.UrlValidator.HasOpaquePath(url)) {
                return;
            }
            url.Pathname = value;
            SetStyleValue(AttributeNames.AttributeNames.Href, url.Href);
        }
    }
    [DomName("search")]
    public string Search {
        get {
            ReinitializeUrl();
            if (url != null) {
                return url.Search;
            }
            return string.Empty;
        }
        set {
            ReinitializeUrl();
            // Search and hash setters guard only against a null URL. Any parsed URL accepts the
            // new value.
            if (url == null) {
                return;
            }
            url.Search = value;
            SetStyleValue(AttributeNames.AttributeNames.Href, url.Href);
        }
    }
    [DomName("hash")]
    public string Hash {
        get {
            ReinitializeUrl();
            if (url != null) {
                return url.Hash;
            }
            return string.Empty;
        }
        set {
            ReinitializeUrl();
            if (url == null) {
                return;
            }
            url.Hash = value;
            SetStyleValue(AttributeNames.AttributeNames.Href, url.Href);
        }
    }
    [DomName("blur")]
    public void Blur() {
    }
    [DomName("focus")]
    public void Focus() {
    }
    private void ReinitializeUrl() {
        // A URL whose protocol matches this table string and that has an opaque path is kept as
        // is. Any other state, including null, is reparsed from the current href attribute and
        // base URI on every access.
        if (url != null && url.Protocol == StringTable5.Lookup(-844902042) && Hyperlink2.UrlValidator.HasOpaquePath(url)) {
            return;
        }
        UpdateUrl();
    }
    internal override void OnAttributeChanged(ElementContext2 context, AttributeKey3 oldValue, AttributeKey3 newValue, EventOptions2 options) {
        // Only a change whose attribute key is href triggers a reparse, and it runs before the
        // base handler so that later handling sees the new URL.
        if (AttributeAccessor.GetAttribute(context).Key.Equals(AttributeNames.AttributeNames.Href)) {
            UpdateUrl();
        }
        base.OnAttributeChanged(context, oldValue, newValue, options);
    }
    private void UpdateUrl() {
        string href = AttributeAccessor.GetAttributeValue(this, AttributeNames.AttributeNames.Href);
        // A missing attribute clears both the URL and the HasUrl flag, so the flag always reflects
        // whether url is non-null.
        if (href == null) {
            url = null;
            AttributeAccessor.ClearFlag(this, Node3.LoadState.HasUrl);
            return;
        }
        try {
            // A relative href is resolved against the owner document's BaseURI, so the same
            // attribute can produce different URLs in different documents.
            url = new Hyperlink2(href, Node3.ChildIterator.GetOwnerDocument(this).BaseURI);
            AttributeAccessor.SetFlag(this, Node3.LoadState.HasUrl);
        } catch (InvalidUrlException) {
            url = null;
            AttributeAccessor.ClearFlag(this, Node3.LoadState.HasUrl);
        }
    }
}

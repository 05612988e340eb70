/*
 * Models an HTML anchor element whose URL-part properties are backed by a Url parsed from the href
 * attribute. updateFields parses href against the owner document's base URI into urlInfo. It runs
 * at construction, on every href change, and through updateUrlInfo before each URL-part read or
 * write. Getters return one part of urlInfo, or a fallback when href is absent or fails to parse.
 * Setters change one part and then write the whole serialized URL back into href, so the attribute
 * stays the text that later reads are parsed from; the remaining properties map directly to
 * attributes, with string.Empty as the read default.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("HTMLAnchorElement")]
[ApiVersion(ApiVersionKind.Html)]
internal sealed class HtmlAnchorElement : HtmlElementBase
{
    /// <summary>
    /// Token list bound to the rel attribute, created once in the constructor, so RelList returns
    /// the same object on every read.
    /// </summary>
    private readonly DOMTokenList relList;

    /// <summary>
    /// Parsed form of href; it is null when href is absent or failed to parse, and every URL-part
    /// getter and setter checks for that case first.
    /// </summary>
    private Url urlInfo;
      internal HtmlAnchorElement(QualifiedName name, DocumentNode2 document) : base(name, document)
      {
        relList = TokenListFactory.Create(this, FormatCatalog.HTMLAttributeNames.rel);
        // Parses any href already present, so urlInfo is ready before the first property read.
        updateFields();
      }

      [DomName("relList")]
      public DOMTokenList RelList => relList;

      [DomName("accessKey")]
      public string AccessKey
      {
        get => getAttribute(FormatCatalog.HTMLAttributeNames.accesskey, string.Empty);
        set => setAttributeValue(FormatCatalog.HTMLAttributeNames.accesskey, value);
      }

      [DomName("charset")]
      public string Charset
      {
        get => getAttribute(FormatCatalog.HTMLAttributeNames.charset, string.Empty);
        set => setAttributeValue(FormatCatalog.HTMLAttributeNames.charset, value);
      }

      [DomName("coords")]
      public string Coords
      {
        get => getAttribute(FormatCatalog.HTMLAttributeNames.coords, string.Empty);
        set => setAttributeValue(FormatCatalog.HTMLAttributeNames.coords, value);
      }

      [DomName("href")]
      public string Href
      {
        get
        {
          updateUrlInfo();
          // Falls back to the raw attribute text when parsing failed, so an unparseable href reads
          // back exactly as written; with no href attribute the result is string.Empty.
          return urlInfo != null ? urlInfo.Href : getAttribute(FormatCatalog.HTMLAttributeNames.href, string.Empty);
        }
        set => setAttributeValue(FormatCatalog.HTMLAttributeNames.href, value);
      }

      [DomName("hreflang")]
      public string Hreflang
      {
        get => getAttribute(FormatCatalog.HTMLAttributeNames.hreflang, string.Empty);
        set => setAttributeValue(FormatCatalog.HTMLAttributeNames.hreflang, value);
      }

      [DomName("name")]
      public string Name
      {
        get => getAttribute(FormatCatalog.HTMLAttributeNames.name, string.Empty);
        set => setAttributeValue(FormatCatalog.HTMLAttributeNames.name, value);
      }

      [DomName("rel")]
      public string Rel
      {
        get => getAttribute(FormatCatalog.HTMLAttributeNames.rel, string.Empty);
        set => setAttributeValue(FormatCatalog.HTMLAttributeNames.rel, value);
      }

      [DomName("rev")]
      public string Rev
      {
        get => getAttribute(FormatCatalog.HTMLAttributeNames.rev, string.Empty);
        set => setAttributeValue(FormatCatalog.HTMLAttributeNames.rev, value);
      }

      [DomName("shape")]
      public string Shape
      {
        get => getAttribute(FormatCatalog.HTMLAttributeNames.shape, string.Empty);
        set => setAttributeValue(FormatCatalog.HTMLAttributeNames.shape, value);
      }

      [DomName("tabIndex")]
      public int TabIndex
      {
        set => setAttributeValue(FormatCatalog.HTMLAttributeNames.tabIndex, value);
      }

      [DomName("target")]
      public string Target
      {
        get => getAttribute(FormatCatalog.HTMLAttributeNames.target, string.Empty);
        set => setAttributeValue(FormatCatalog.HTMLAttributeNames.target, value);
      }

      [DomName("type")]
      public string Type
      {
        get => getAttribute(FormatCatalog.HTMLAttributeNames.type, string.Empty);
        set => setAttributeValue(FormatCatalog.HTMLAttributeNames.type, value);
      }

      [DomName("origin")]
      public string Origin
      {
        get
        {
          updateUrlInfo();
          return urlInfo != null ? urlInfo.Origin : string.Empty;
        }
      }

      [DomName("protocol")]
      public string Protocol
      {
        get
        {
          updateUrlInfo();
          // With no parsed URL this returns a fixed string-table value rather than string.Empty,
          // unlike the other URL-part getters.
          return urlInfo != null ? urlInfo.Protocol : StringTable2.Get(936673026);
        }
        set
        {
          updateUrlInfo();
          // With no parsed URL there is nothing to modify, so the assignment is dropped and href
          // is left as it is.
          if (urlInfo == null)
            return;
          urlInfo.Protocol = value;
          // Serializes the changed URL back into href; without this the change would live only in
          // urlInfo and could be lost at the next updateUrlInfo, which reparses from the
          // attribute.
          setAttributeValue(FormatCatalog.HTMLAttributeNames.href, urlInfo.Href);
        }
      }

      [DomName("username")]
      public string Username
      {
        get
        {
          updateUrlInfo();
          return urlInfo != null ? urlInfo.Username : string.Empty;
        }
        set
        {
          updateUrlInfo();
          if (urlInfo == null || Url.UrlHelpers.HasCredentials(urlInfo))
            return;
          urlInfo.Username = value;
          setAttributeValue(FormatCatalog.HTMLAttributeNames.href, urlInfo.Href);
        }
      }

      [DomName("password")]
      public string Password
      {
        get
        {
          updateUrlInfo();
          return urlInfo != null ? urlInfo.Password : string.Empty;
        }
        set
        {
          updateUrlInfo();
          if (urlInfo == null || Url.UrlHelpers.HasCredentials(urlInfo))
            return;
          urlInfo.Password = value;
          setAttributeValue(FormatCatalog.HTMLAttributeNames.href, urlInfo.Href);
        }
      }

      [DomName("host")]
      public string Host
      {
        get
        {
          updateUrlInfo();
          return urlInfo != null ? urlInfo.Host : string.Empty;
        }
        set
        {
          updateUrlInfo();
          // Host, Hostname and Pathname assignments are ignored for URLs that HasOpaquePath
          // reports true for, leaving href untouched.
          if (urlInfo == null || Url.UrlHelpers.HasOpaquePath(urlInfo))
            return;
          urlInfo.Host = value;
          setAttributeValue(FormatCatalog.HTMLAttributeNames.href, urlInfo.Href);
        }
      }

      [DomName("hostname")]
      public string Hostname
      {
        get
        {
          updateUrlInfo();
          return urlInfo != null ? urlInfo.Hostname : string.Empty;
        }
        set
        {
          updateUrlInfo();
          if (urlInfo == null || Url.UrlHelpers.HasOpaquePath(urlInfo))
            return;
          urlInfo.Hostname = value;
          setAttributeValue(FormatCatalog.HTMLAttributeNames.href, urlInfo.Href);
        }
      }

      [DomName("port")]
      public string Port
      {
        get
        {
          updateUrlInfo();
          return urlInfo != null ? urlInfo.Port : string.Empty;
        }
        set
        {
          updateUrlInfo();
          if (urlInfo == null || Url.UrlHelpers.HasCredentials(urlInfo))
            return;
          urlInfo.Port = value;
          setAttributeValue(FormatCatalog.HTMLAttributeNames.href, urlInfo.Href);
        }
      }

      [DomName("pathname")]
      public string Pathname
      {
        get
        {
          updateUrlInfo();
          return urlInfo != null ? urlInfo.Pathname : string.Empty;
        }
        set
        {
          updateUrlInfo();
          if (urlInfo == null || Url.UrlHelpers.HasOpaquePath(urlInfo))
            return;
          urlInfo.Pathname = value;
          setAttributeValue(FormatCatalog.HTMLAttributeNames.href, urlInfo.Href);
        }
      }

      [DomName("search")]
      public string Search
      {
        get
        {
          updateUrlInfo();
          return urlInfo != null ? urlInfo.Search : string.Empty;
        }
        set
        {
          updateUrlInfo();
          // Search and Hash need only a parsed URL; neither the opaque-path check nor the
          // credentials check applies to them.
          if (urlInfo == null)
            return;
          urlInfo.Search = value;
          setAttributeValue(FormatCatalog.HTMLAttributeNames.href, urlInfo.Href);
        }
      }

      [DomName("hash")]
      public string Hash
      {
        get
        {
          updateUrlInfo();
          return urlInfo != null ? urlInfo.Hash : string.Empty;
        }
        set
        {
          updateUrlInfo();
          if (urlInfo == null)
            return;
          urlInfo.Hash = value;
          setAttributeValue(FormatCatalog.HTMLAttributeNames.href, urlInfo.Href);
        }
      }

      [DomName("blur")]
      public void Blur()
      {
      }

      [DomName("focus")]
      public void Focus()
      {
      }

      /// <summary>
      /// Reparses href before each URL-part access. The exception is when the current urlInfo has
      /// the string-table protocol and an opaque path: then the existing object is kept, including
      /// any changes an earlier setter made to it.
      /// </summary>
      private void updateUrlInfo()
      {
        if (urlInfo != null && urlInfo.Protocol == StringTable2.Get(936486347) && Url.UrlHelpers.HasOpaquePath(urlInfo))
          return;
        updateFields();
      }

      internal override void OnAttributeChanged(QualifiedName name, AttributeName2 current, AttributeName2 previous, MutationReason reason)
      {
        // Only href changes trigger a reparse. It happens before base.OnAttributeChanged, so code
        // running there already sees the new urlInfo.
        if (DomAttributes.Resolve(name).LocalName.Equals(FormatCatalog.HTMLAttributeNames.href))
          updateFields();
        base.OnAttributeChanged(name, current, previous, reason);
      }

      private void updateFields()
      {
        // Null means the attribute is absent. An empty string is not null, so it is still parsed
        // relative to the base URI.
        string href = DomAttributes.GetAttribute(this, FormatCatalog.HTMLAttributeNames.href);
        if (href == null)
        {
          urlInfo = null;
          // The UrlParsed node flag is cleared when href is absent and set after a successful
          // parse.
          DomAttributes.ClearFlag(this, ContentItem.NodeFlags.UrlParsed);
        }
        else
        {
          try
          {
            urlInfo = new Url(href, ContentItem.NodeAccess.GetOwnerDocument(this).BaseURI);
            DomAttributes.SetFlag(this, ContentItem.NodeFlags.UrlParsed);
          }
          catch (URLException)
          {
            // A malformed href leaves urlInfo null instead of throwing, so getters fall back and
            // URL-part setters become no-ops.
            urlInfo = null;
          }
        }
      }
}

using System;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Script-visible URL object. Components holds the parsed parts, and searchParams is a query view
/// that the Search and Href setters rebuild whenever the query text is replaced.
/// </summary>
[ComVisible(true),
Scriptable,
Tag("Url"),
Scope(ElementKind.WindowAndWorker)]
internal class Url : ObservableModel
{
    #region Public Methods

    /// <summary>
    /// Returns the object (typically a string) that represents the current object.
    /// </summary>
    /// <returns>
    /// An Object that represents the current Object.
    /// </returns>
    public override string ToString()
    {
        return this.Href;
    }

    /// <summary>
    /// Determines whether the specified Object is equal to the current Url object.
    /// </summary>
    /// <param name="target">The Object to compare with the current object.</param>
    /// <returns>True if the specified Object is equal to the current object; otherwise, false.</returns>
    public override bool Equals(object target)
    {
        // A non-Url argument becomes null through the 'as' cast, so Equals returns false for it.
        return this.IsSameUrl(target as Url);
    }

    internal bool IsSameUrl(Url target)
    {
        return this.IsEquivalentTo(target, false);
    }

    /// <summary>
    /// Reference identity short-circuits to true. Otherwise the parsed components are compared,
    /// with the fragment ignored when disregardFragments is true.
    /// </summary>
    internal bool IsEquivalentTo(Url target, bool disregardFragments)
    {
        if (target == null)
        {
            return false;
        }

        if ((object)this == (object)target)
        {
            return true;
        }

        return this.Components.MatchesFieldOptions(target.Components, disregardFragments);
    }

    internal static class UrlExtensions
    {
        public static bool AreEquivalent(Url left, Url right, bool disregardFragments)
        {
            return left.IsEquivalentTo(right, disregardFragments);
        }

        public static bool HasAbsoluteHref(Url self)
        {
            return self.Components.IsLocked;
        }

        public static bool CannotHaveCredentials(Url self)
        {
            return self.Components.IsSimpleField();
        }

        public static string GetRawHrefOf(Url self)
        {
            return self.GetOriginalHref();
        }
    }

    /// <summary>
    /// Returns the hash code of the current object. The value is the hash code
    /// of the parsed URL components.
    /// </summary>
    public override int GetHashCode()
    {
        // Hashes the same Components object that Equals compares, so equal URLs that disregard no
        // fragments share a hash as long as the components' own hash agrees with
        // MatchesFieldOptions.
        return this.Components.GetHashCode();
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the Url object using the specified <see cref="Url.Href">Href</see> and base url.
    /// </summary>
    internal Url(string href, string @base, TemplateParser parser)
    {
        // The raw href and base text are stored before parsing, so they are recorded even when
        // parsing throws below.
        this.SetOriginalHref(href);
        this.SetBaseUrl(@base);

        // Handle the base url.
        FieldInstruction base_data = null;

        // A null base means href must parse on its own. A non-null base is parsed first, and its
        // result becomes the resolution context for href.
        if (@base != null)
        {
            var resolveBaseResult = parser.Parse(@base);

            // Parse results report failure through IsPresent(). A present value here means the
            // base did not parse, and construction stops with an error carrying the base text.
            if (resolveBaseResult.IsPresent())
                ThrowHelper.ThrowNotFoundError(StringDecoder2.GetString(1580253545), new object[] { @base });

            base_data = resolveBaseResult.GetValue();
        }

        // Parse href url.
        var parseHrefResult = parser.Parse(href, base_data);

        if (parseHrefResult.IsPresent())
            ThrowHelper.ThrowNotFoundError(StringDecoder2.GetString(1580253445), new object[] { href });

        this.Components = parseHrefResult.GetValue();

        // A missing query is treated as empty text, so searchParams always starts with a list,
        // empty or not. Its owner link ties it back to this URL.
        this.searchParams = new QueryParameters(this.Components.Code ?? string.Empty) { owner = this };
    }

    #endregion

    #region Properties

    internal string GetOriginalHref()
    {
        return this.originalHref;
    }

    internal void SetOriginalHref(string value)
    {
        this.originalHref = value;
    }

    internal string GetBaseUrl()
    {
        return this.baseUrl;
    }

    internal void SetBaseUrl(string value)
    {
        this.baseUrl = value;
    }

    /// <summary>
    /// Returns the Unicode serialization of this URL's origin.
    /// Referred to <a href="http://url.spec.whatwg.org/#dom-urlutils-origin">here</a> for more details.
    /// </summary>
    [Tag("origin")]
    public string Origin
    {
        get
        {
            // The origin is computed fresh from the resolved components on every read and is never
            // cached.
            return new EndpointFormatter().FormatResolved(this.Components.Resolve());
        }
    }

    /// <summary>
    /// Gets or sets the username component of this URL.
    /// Referred to <a href="http://url.spec.whatwg.org/#dom-urlutils-username">here</a>
    /// for more details.
    /// </summary>
    [Tag("username")]
    public string Username
    {
        get
        {
            return this.Components.GetResultText();
        }
        set
        {
            // The setter silently ignores the assignment when the components report IsSimpleField,
            // the same check CannotHaveCredentials exposes.
            if (this.Components.IsSimpleField()) return;
            this.Components.SetResultText(value);
        }
    }

    /// <summary>
    /// Gets or sets the password component of this URL.
    /// Referred to <a href="http://url.spec.whatwg.org/#dom-urlutils-password">here</a>
    /// for more details.
    /// </summary>
    [Tag("password")]
    public string Password
    {
        get
        {
            return this.Components.GetAltText();
        }
        set
        {
            if (this.Components.IsSimpleField()) return;
            this.Components.SetAltText(value);
        }
    }

    /// <summary>
    /// Gets or sets the protocol/scheme component of this URL.
    /// Referred to <a href="http://url.spec.whatwg.org/#dom-urlutils-protocol">here</a>
    /// for more details.
    /// </summary>
    [Tag("protocol")]
    public string Protocol
    {
        get
        {
            // The stored scheme is held without its trailing delimiter, so the getter appends the
            // delimiter and the setter re-adds it before parsing.
            return this.Components.Instruction + StringDecoder2.GetString(1580706436);
        }
        set
        {
            // The value is parsed into the existing Components in protocol-override state, so the
            // other parts are kept.
            new TemplateParser().Parse(value + StringDecoder2.GetString(1580706436), null, null, this.Components, CommandBase4.Protocol);
        }
    }

    /// <summary>
    /// Gets or sets the host component (hostname + ':' + port) of this URL.
    /// Referred to <a href="http://url.spec.whatwg.org/#dom-urlutils-host">here</a>
    /// for more details.
    /// </summary>
    [Tag("host")]
    public string Host
    {
        get
        {
            var data = this.Components;

            // A null Parent means there is no host, and an empty string is returned.
            if (data.Parent == null)
                return String.Empty;

            if (!data.CodePage.HasValue)
                return new ErrorTextFormatter().FormatMessage(data.Parent);

            // The builder comes from a shared pool and must be returned after ToString. Returning
            // it earlier would let another caller overwrite the text.
            var sb = StringBuilderPool.Rent();
            sb.Append(new ErrorTextFormatter().FormatMessage(data.Parent));
            sb.Append(':');
            sb.Append((object)data.CodePage);

            var str = sb.ToString();

            StringBuilderPool.Return(sb);
            return str;
        }
        set
        {
            // Host and hostname cannot be changed when the components are locked, the same flag
            // HasAbsoluteHref reports.
            if (this.Components.IsLocked) return;
            new TemplateParser().Parse(value, null, null, this.Components, CommandBase4.Host);
        }
    }

    /// <summary>
    /// Gets or sets the hostname component of this URL.
    /// Referred to <a href="http://url.spec.whatwg.org/#dom-urlutils-hostname">here</a>
    /// for more details.
    /// </summary>
    [Tag("hostname")]
    public string Hostname
    {
        get
        {
            if (this.Components.Parent == null) return String.Empty;

            return new ErrorTextFormatter().FormatMessage(this.Components.Parent);
        }
        set
        {
            if (this.Components.IsLocked) return;
            new TemplateParser().Parse(value, null, null, this.Components, CommandBase4.Hostname);
        }
    }

    /// <summary>
    /// Gets or sets the port component of this URL.
    /// Referred to <a href="http://url.spec.whatwg.org/#dom-urlutils-port">here</a>
    /// for more details.
    /// </summary>
    [Tag("port")]
    public string Port
    {
        get
        {
            if (!this.Components.CodePage.HasValue)
                return String.Empty;

            return this.Components.CodePage.ToString();
        }
        set
        {
            if (this.Components.IsSimpleField()) return;

            // An empty value clears the port first. The parse still runs afterwards with the empty
            // input.
            if (String.IsNullOrEmpty(value))
                this.Components.CodePage = null;

            new TemplateParser().Parse(value, null, null, this.Components, CommandBase4.Handler13);
        }
    }

    /// <summary>
    /// Gets or sets the path component of this URL.
    /// Referred to <a href="http://url.spec.whatwg.org/#dom-urlutils-pathname">here</a>
    /// for more details.
    /// </summary>
    [Tag("pathname")]
    public string Pathname
    {
        get
        {
            // "If url is an opaque path URL, then return the first string in url's path."
            if (this.Components.IsLocked)
            {
                // In the locked case the path is a single opaque segment returned as is, with no
                // leading '/'. This assumes Segments has at least one item.
                return this.Components.Segments[0].ToString();
            }

            if (this.Components.Segments.Count == 0)
                return String.Empty;

            var sb = StringBuilderPool.Rent();

            // Each segment is prefixed with '/'. For segments "a" and "b" the result is "/a/b".
            foreach (StringBuilder item in this.Components.Segments)
            {
                sb.Append('/');
                sb.Append(item.ToString());
            }

            var str = sb.ToString();

            StringBuilderPool.Return(sb);

            return str;
        }
        set
        {
            if (this.Components.IsLocked) return;

            // Old segments are cleared first because the parse appends to the existing path
            // instead of replacing it.
            this.Components.Segments.Clear();

            new TemplateParser().Parse(value, null, null, this.Components, CommandBase4.Pathname);
        }
    }

    /// <summary>
    /// Gets or sets the query component of this URL.
    /// Referred to <a href="http://url.spec.whatwg.org/#dom-urlutils-search">here</a>
    /// for more details.
    /// </summary>
    [Tag("search")]
    public string Search
    {
        get
        {
            if (String.IsNullOrEmpty(this.Components.Code))
                return String.Empty;

            return StringDecoder2.GetString(1580711568) + this.Components.Code;
        }
        set
        {
            var data = this.Components;

            // Null or empty input removes the query entirely (null, not empty) and empties the
            // parameter list so both views stay in sync.
            if (String.IsNullOrEmpty(value))
            {
                data.Code = null;
                this.searchParams.entries.Clear();
                return;
            }

            // One leading '?' is stripped. Code is reset to empty before the parse, which appends
            // into it.
            string input = value[0] == '?' ? value.Remove(0, 1) : value;
            data.Code = String.Empty;

            new TemplateParser().Parse(input, null, null, data, CommandBase4.Search);
            // The parameter list is rebuilt from the same stripped input, so searchParams matches
            // the new query.
            this.searchParams.entries = new QueryStringParser().ParsePairs(input);
        }
    }

    /// <summary>
    /// Gets or sets the fragment component of this URL.
    /// Referred to <a href="http://url.spec.whatwg.org/#dom-urlutils-hash">here</a>
    /// for more details.
    /// </summary>
    [Tag("hash")]
    public string Hash
    {
        get
        {
            if (String.IsNullOrEmpty(this.Components.Argument))
                return String.Empty;

            return StringDecoder2.GetString(1580711850) + this.Components.Argument;
        }
        set
        {
            // Null or empty input removes the fragment. Otherwise one leading '#' is dropped and
            // the fragment is reset to empty before the parse appends to it.
            if (String.IsNullOrEmpty(value))
            {
                this.Components.Argument = null;
                return;
            }

            string input = value[0] == '#' ? value.Remove(0, 1) : value;
            this.Components.Argument = String.Empty;

            new TemplateParser().Parse(input, null, null, this.Components, CommandBase4.Hash);
        }
    }

    /// <summary>
    /// Returns a URLSearchParams object associated with this URL object.
    /// For more details, referred to <a href="http://url.spec.whatwg.org/#dom-url-searchparams">here</a>.
    /// </summary>
    [Tag("searchParams")]
    public UrlSearchParams SearchParams
    {
        get
        {
            return this.searchParams;
        }
    }

    /// <summary>
    /// Gets or sets the href (i.e, entire URL) of this URL object.
    /// Referred to <a href="http://url.spec.whatwg.org/#dom-urlutils-href">here</a>
    /// for more details.
    /// </summary>
    [Tag("href")]
    public string Href
    {
        get
        {
            return new UriFormatter().FormatUri(this.Components);
        }
        set
        {
            // Unlike the part setters, this replaces Components wholesale and resolves without a
            // base. Invalid input throws and leaves the object unchanged.
            var parseResult = new TemplateParser().Parse(value);
            if (parseResult.IsPresent())
                ThrowHelper.ThrowNotFoundError(StringDecoder2.GetString(1580253445), new object[] { value });

            this.Components = parseResult.GetValue();
            // The old pairs are dropped even when the new URL has no query, which leaves the list
            // empty.
            this.searchParams.entries.Clear();

            if (this.Components.Code != null)
                this.searchParams.entries = new QueryStringParser().ParsePairs(this.Components.Code);
        }
    }

    #endregion

    #region Non - Property stuff

    /// <summary>
    /// Gets the URL serialization as a string.
    /// </summary>
    /// <returns></returns>
    [Tag("toJSON")]
    public string ToJsonText()
    {
        var serializer = new UriFormatter();
        return serializer.FormatUri(this.Components);
    }

    #endregion

    private readonly QueryParameters searchParams;
    private string originalHref;
    private string baseUrl;
    internal FieldInstruction Components;
}

/// <summary>
/// Parses URL-style text into scheme, user name, password, host, port, path or opaque part, query
/// and fragment, and rebuilds text from those fields. Parsing is a chain of private stages: scheme,
/// hierarchical or opaque part, authority, host, port, path, query and fragment. Each stage sets
/// its field and hands the rest of the string to the next, and the chain's boolean result becomes
/// the stored flag. Scheme, host, port and path are first copied from a base reference, so relative
/// text keeps them until a later stage overwrites them. The public setters rerun single stages with
/// flags that stop them from moving on.
/// </summary>
internal class UriReference
{
    private static readonly string CurrentSegment;

    private static readonly string EncodedCurrentSegment;

    private static readonly string ParentSegment;

    private static readonly string[] EncodedParentSegments;

    /// <summary>
    /// Used by Parse as the base when none is given: empty scheme, host, port and path.
    /// </summary>
    private static readonly UriReference EmptyBase;

    private string fragment;

    private string query;

    private string path;

    private string scheme;

    private string port;

    private string host;

    private string userName;

    private string password;

    /// <summary>
    /// Decides whether BuildString writes authority and path or opaquePart. It follows
    /// ConfigKeys.IsAllowedKey(scheme), except that ParseHierarchical forces it to true.
    /// </summary>
    private bool isHierarchical;

    private string opaquePart;

    /// <summary>
    /// Holds Parse's return value, which is true when the parse chain returned false.
    /// HasValidSyntax returns it unchanged.
    /// </summary>
    private bool parseFailed;

    private static readonly char[] TrimChars;

    /// <summary>
    /// Only the static constructor calls this, to build EmptyBase.
    /// </summary>
    private UriReference(string scheme, string host, string port)
    {
        opaquePart = string.Empty;
        path = string.Empty;
        this.scheme = scheme;
        this.host = host;
        this.port = port;
        isHierarchical = ConfigKeys.IsAllowedKey(this.scheme);
    }

    public UriReference(string text)
    {
        parseFailed = Parse(text, (UriReference)null);
    }

    public UriReference(UriReference baseReference, string text)
    {
        parseFailed = Parse(text, baseReference);
    }

    /// <summary>
    /// For the ConfigKeys.dgl scheme, the opaque part is parsed as a separate reference, and that
    /// reference's authority is returned when its HasValidSyntax is false. For schemes that
    /// ConfigKeys.IsReadOnlyKey accepts, the result is scheme, '//', host and port, or an empty
    /// string when host is empty. Every other case returns null.
    /// </summary>
    public string GetAuthorityString()
    {
        if (StringUtil.EqualsOrdinal(scheme, ConfigKeys.dgl))
        {
            UriReference inner = new UriReference(opaquePart);
            if (!inner.HasValidSyntax())
            {
                return inner.GetAuthorityString();
            }
        }
        else if (ConfigKeys.IsReadOnlyKey(scheme))
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(host))
            {
                if (!string.IsNullOrEmpty(scheme))
                {
                    builder.Append(scheme).Append(':');
                }
                builder.Append('/').Append('/').Append(host);
                if (!string.IsNullOrEmpty(port))
                {
                    builder.Append(':').Append(port);
                }
            }
            return builder.ToString();
        }
        return null;
    }

    internal bool HasValidSyntax()
    {
        return parseFailed;
    }

    /// <summary>
    /// Text parsed with no base and no scheme lands here, because ParseScheme falls back to
    /// ParseHierarchical, which sets the hierarchical flag.
    /// </summary>
    internal bool IsRelativeReference()
    {
        return isHierarchical && string.IsNullOrEmpty(scheme);
    }

    internal bool IsAbsoluteReference()
    {
        return !IsRelativeReference();
    }

    public string GetUserName()
    {
        return userName;
    }

    public void SetUserName(string value)
    {
        userName = value;
    }

    public string GetPassword()
    {
        return password;
    }

    public void SetPassword(string value)
    {
        password = value;
    }

    internal string GetOpaquePart()
    {
        return opaquePart;
    }

    internal string GetFragment()
    {
        return fragment;
    }

    internal void SetFragment(string value)
    {
        if (value == null)
        {
            fragment = null;
        }
        else
        {
            ParseFragment(value, 0, value.Length);
        }
    }

    public string GetAuthority()
    {
        return GetHost() + (string.IsNullOrEmpty(port) ? string.Empty : StringTable2.fmp(1901543926) + port);
    }

    /// <summary>
    /// The value is parsed from the host stage onward. Text after a ':' becomes the port, and
    /// parsing stops there. A '/', '\\', '?' or '#' passes the rest to ParsePath. Text with none of
    /// these clears path, port, query and fragment.
    /// </summary>
    public void SetPath(string value)
    {
        string text = value ?? string.Empty;
        ParseHost(text, 0, text.Length, false, true);
    }

    public string GetHost()
    {
        return host;
    }

    /// <summary>
    /// Only the host is replaced, taken from the text before the first ':' outside brackets or
    /// before a '/', '\\', '?' or '#'. host is overwritten even when normalization fails, and then
    /// holds the raw text.
    /// </summary>
    public void SetHost(string value)
    {
        string text = value ?? string.Empty;
        ParseHost(text, 0, text.Length, true, false);
    }

    public string GetNormalizedString()
    {
        return BuildString();
    }

    /// <summary>
    /// Parses value relative to this reference. Query, fragment and credentials are cleared first
    /// because CopyFrom does not copy them, while scheme, host, port and path act as the base.
    /// </summary>
    public void ReparseAgainst(string value)
    {
        query = null;
        fragment = null;
        userName = null;
        password = null;
        parseFailed = Parse(value ?? string.Empty, this);
    }

    public string GetPath()
    {
        return path;
    }

    /// <summary>
    /// With pathOnly true the current path is not used as a base, and '#' or '?' do not end the
    /// path, so query and fragment stay as they are.
    /// </summary>
    public void SetRelativePath(string value)
    {
        string text = value ?? string.Empty;
        ParsePath(text, 0, text.Length, true);
    }

    public string GetPort()
    {
        return port;
    }

    /// <summary>
    /// A non-digit before any '/', '\\', '?' or '#' leaves port unchanged. Otherwise leading zeros
    /// are trimmed, and a port equal to KeyValueMap.Lookup(scheme) is stored as empty.
    /// </summary>
    public void SetPort(string value)
    {
        string text = value ?? string.Empty;
        ParsePort(text, 0, text.Length, true);
    }

    public string GetScheme()
    {
        return scheme;
    }

    /// <summary>
    /// The value needs a ':' after the scheme characters: "Ftp:" stores "ftp", and text without the
    /// colon leaves scheme unchanged. isHierarchical is not recomputed here.
    /// </summary>
    public void SetScheme(string value)
    {
        string text = value ?? string.Empty;
        ParseScheme(text, text.Length, true);
    }

    public string GetQuery()
    {
        return query;
    }

    /// <summary>
    /// queryOnly true keeps '#' inside the query instead of starting a fragment. Characters that
    /// fail IsUriSafeChar are percent-encoded as UTF-8.
    /// </summary>
    public void SetQuery(string value)
    {
        string text = value ?? string.Empty;
        ParseQuery(text, 0, text.Length, true);
    }

    public override string ToString()
    {
        return BuildString();
    }

    /// <summary>
    /// Path is stored without its leading slash, so the '/' after the authority is written here. A
    /// query or fragment that is empty but not null still writes its '?' or '#'. User info appears
    /// when userName is non-empty or password is non-null, and ':' appears only for a non-null
    /// password.
    /// </summary>
    private string BuildString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        if (!string.IsNullOrEmpty(scheme))
        {
            builder.Append(scheme).Append(':');
        }
        if (isHierarchical)
        {
            if (!string.IsNullOrEmpty(host) || !string.IsNullOrEmpty(scheme))
            {
                builder.Append('/').Append('/');
                if (!string.IsNullOrEmpty(userName) || password != null)
                {
                    builder.Append(userName);
                    if (password != null)
                    {
                        builder.Append(':').Append(password);
                    }
                    builder.Append('@');
                }
                builder.Append(host);
                if (!string.IsNullOrEmpty(port))
                {
                    builder.Append(':').Append(port);
                }
                builder.Append('/');
            }
            builder.Append(path);
        }
        else
        {
            builder.Append(opaquePart);
        }
        if (query != null)
        {
            builder.Append('?').Append(query);
        }
        if (fragment != null)
        {
            builder.Append('#').Append(fragment);
        }
        return builder.ToString();
    }

    /// <summary>
    /// Copies the base fields, cleans the text, then runs the chain from the scheme stage. Query,
    /// fragment and credentials are not copied, so in the constructors they start as null.
    /// </summary>
    private bool Parse(string text, UriReference baseReference)
    {
        CopyFrom(baseReference ?? EmptyBase);
        string cleaned = StripControlChars(text);
        int length = cleaned.Length;
        return !ParseScheme(cleaned, length, false);
    }

    /// <summary>
    /// opaquePart is reset, and isHierarchical is recomputed from the copied scheme rather than
    /// copied.
    /// </summary>
    private void CopyFrom(UriReference source)
    {
        opaquePart = string.Empty;
        scheme = source.scheme;
        host = source.host;
        path = source.path;
        port = source.port;
        isHierarchical = ConfigKeys.IsAllowedKey(scheme);
    }

    /// <summary>
    /// A scheme is a letter followed by letters, digits, '+', '-' or '.', ended by ':'. If any
    /// other character ends that run, or the text ends first, the whole text is parsed from
    /// position 0 as a hierarchical reference against the base fields.
    /// </summary>
    private bool ParseScheme(string text, int length, bool schemeOnly)
    {
        if (length > 0 && CharRules.IsLetter(text[0]))
        {
            int index = 1;
            while (index < length)
            {
                char c = text[index];
                if (CharRules.IsAlphanumeric(c) || c == '+' || c == '-' || c == '.')
                {
                    index++;
                    continue;
                }
                if (c != ':')
                {
                    break;
                }
                string previousScheme = scheme;
                scheme = text.Substring(0, index).ToLowerInvariant();
                if (!schemeOnly)
                {
                    isHierarchical = ConfigKeys.IsAllowedKey(scheme);
                    // For ConfigKeys.dgf, host and port are cleared and ParseHierarchical reads
                    // the rest, including drive letters and file hosts. A scheme that
                    // ConfigKeys.IsAllowedKey rejects is opaque and also loses its path.
                    if (StringUtil.EqualsOrdinal(scheme, ConfigKeys.dgf))
                    {
                        host = string.Empty;
                        port = string.Empty;
                        return ParseHierarchical(text, index + 1, length);
                    }
                    if (!isHierarchical)
                    {
                        host = string.Empty;
                        port = string.Empty;
                        path = string.Empty;
                        return ParseOpaque(text, index + 1, length);
                    }
                    // When the scheme matches the base, text without '//' after the colon goes to
                    // ParseHierarchical and so resolves against the inherited path. A colon at the
                    // very end returns false.
                    if (StringUtil.EqualsOrdinal(scheme, previousScheme))
                    {
                        if ((index = index + 1) < length)
                        {
                            c = text[index];
                            if (c == '/' && index + 2 < length && text[index + 1] == '/')
                            {
                                return ParseAuthorityStart(text, index + 2, length);
                            }
                            return ParseHierarchical(text, index, length);
                        }
                        return false;
                    }
                    if (index + 1 < length && text[index = index + 1] == '/')
                    {
                        index++;
                        if (index < length && text[index] == '/')
                        {
                            index++;
                        }
                    }
                    return ParseAuthorityStart(text, index, length);
                }
                // In schemeOnly mode parsing stops once the scheme is stored.
                return true;
            }
        }
        if (!schemeOnly)
        {
            return ParseHierarchical(text, 0, length);
        }
        return false;
    }

    /// <summary>
    /// Opaque text keeps valid %XX triples and printable ASCII from 32 to 126, and silently drops
    /// all other characters. '?' or '#' ends it and hands off to the query or fragment stage.
    /// </summary>
    private bool ParseOpaque(string text, int start, int end)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for (; start < end; start++)
        {
            char c = text[start];
            if (c == '?')
            {
                opaquePart = builder.ToString();
                return ParseQuery(text, start + 1, end, false);
            }
            if (c == '#')
            {
                opaquePart = builder.ToString();
                return ParseFragment(text, start + 1, end);
            }
            if (c == '%' && start + 2 < end && CharRules.IsHexDigit(text[start + 1]) && CharRules.IsHexDigit(text[start + 2]))
            {
                builder.Append(text[start++]);
                builder.Append(text[start++]);
                builder.Append(text[start]);
            }
            else if (CharRules.InRange(c, 32, 126))
            {
                builder.Append(c);
            }
        }
        opaquePart = builder.ToString();
        return true;
    }

    /// <summary>
    /// Sets the hierarchical flag regardless of scheme. Empty remaining text keeps the inherited
    /// host, port and path and returns true. A leading '?' or '#' keeps the inherited path and
    /// replaces only the query or fragment.
    /// </summary>
    private bool ParseHierarchical(string text, int start, int end)
    {
        isHierarchical = true;
        if (start != end)
        {
            switch (text[start])
            {
                case '?':
                    return ParseQuery(text, start + 1, end, false);
                case '#':
                    return ParseFragment(text, start + 1, end);
                case '/':
                case '\\':
                    {
                        // Two leading slashes of either kind start an authority, or a file host
                        // for ConfigKeys.dgf. A single slash starts an absolute path: ParsePath
                        // receives the slash itself (start - 1), so it does not merge with the
                        // base path.
                        if (start != end - 1)
                        {
                            char next = text[start = start + 1];
                            if (CharRules.IsAnyOf(next, '/', '\\'))
                            {
                                if (StringUtil.EqualsOrdinal(scheme, ConfigKeys.dgf))
                                {
                                    return ParseFileHost(text, start + 1, end);
                                }
                                return ParseAuthorityStart(text, start + 1, end);
                            }
                            if (StringUtil.EqualsOrdinal(scheme, ConfigKeys.dgf))
                            {
                                host = string.Empty;
                                port = string.Empty;
                            }
                            return ParsePath(text, start - 1, end, false);
                        }
                        return ParsePath(text, start, end, false);
                    }
                default:
                    // For the ConfigKeys.dgf scheme, a drive-letter start such as "c:" or "c|"
                    // drops any inherited host and path.
                    if (CharRules.IsLetter(text[start]) && StringUtil.EqualsOrdinal(scheme, ConfigKeys.dgf) && start + 1 < end && CharRules.IsAnyOf(text[start + 1], ':', '|') && (start + 2 == end || CharRules.IsAnyOf(text[start + 2], '/', '\\', '#', '?')))
                    {
                        host = string.Empty;
                        path = string.Empty;
                        port = string.Empty;
                    }
                    return ParsePath(text, start, end, false);
            }
        }
        return true;
    }

    /// <summary>
    /// Skips any run of '/' and '\\'. Text made only of slashes returns false.
    /// </summary>
    private bool ParseAuthorityStart(string text, int start, int end)
    {
        for (; start < end; start++)
        {
            if (!CharRules.IsAnyOf(text[start], '\\', '/'))
            {
                return ParseAuthority(text, start, end);
            }
        }
        return false;
    }

    /// <summary>
    /// Scans user info into a buffer and sets userName and password at each '@'. Host parsing then
    /// restarts on the raw text after the last '@', so the buffer only affects credentials. For
    /// "u:p@h:80/x", the ':' gives user "u" and an empty pass, the '@' stores password "p", and
    /// ParseHost gets "h:80/x".
    /// </summary>
    private bool ParseAuthority(string text, int start, int end)
    {
        int hostStart = start;
        System.Text.StringBuilder buffer = new System.Text.StringBuilder();
        string user = null;
        string pass = null;
        for (; start < end; start++)
        {
            char c = text[start];
            if (c == '@')
            {
                if (user == null)
                {
                    user = buffer.ToString();
                }
                else
                {
                    pass = buffer.ToString();
                }
                userName = user;
                password = pass;
                buffer.Append(StringTable2.fmp(1901477348));
                hostStart = start + 1;
            }
            else if (c == ':' && user == null)
            {
                // Only a ':' before the user name is set splits name from password. Later colons
                // are percent-encoded into the buffer. Without any ':', password stays null.
                user = buffer.ToString();
                pass = string.Empty;
                StringUtil.ClearBuilder(buffer);
            }
            else if (c == '%' && start + 2 < end && CharRules.IsHexDigit(text[start + 1]) && CharRules.IsHexDigit(text[start + 2]))
            {
                buffer.Append(text[start++]).Append(text[start++]).Append(text[start]);
            }
            else
            {
                if (CharRules.IsAnyOf(c, '/', '\\', '#', '?'))
                {
                    break;
                }
                if (c != ':' && CharRules.IsUriPathChar(c))
                {
                    buffer.Append(c);
                    continue;
                }
                start += PercentEncode(buffer, text, start);
            }
        }
        return ParseHost(text, hostStart, end, false, false);
    }

    /// <summary>
    /// Clears path and reads the host up to '/', '\\', '#' or '?'. A two-character run such as "c:"
    /// or "c|" is treated as a drive letter and passed to ParsePath. An empty run leaves host as it
    /// was, and a host that TryNormalizeHost rejects returns false.
    /// </summary>
    private bool ParseFileHost(string text, int start, int end)
    {
        int hostStart = start;
        path = string.Empty;
        while (start < end)
        {
            switch (text[start])
            {
                case '/':
                case '\\':
                case '#':
                case '?':
                    break;
                default:
                    start++;
                    continue;
            }
            break;
        }
        int length = start - hostStart;
        if (length == 2 && CharRules.IsLetter(text[hostStart]) && CharRules.IsAnyOf(text[hostStart + 1], '|', ':'))
        {
            return ParsePath(text, start - 2, end, false);
        }
        if (length != 0 && !TryNormalizeHost(text, hostStart, length, out host))
        {
            return false;
        }
        return ParsePath(text, start, end, false);
    }

    /// <summary>
    /// hostOnly stops after the host, and parsePortOnly is passed on as ParsePort's portOnly.
    /// Colons between '[' and ']' do not end the host.
    /// </summary>
    private bool ParseHost(string text, int start, int end, bool hostOnly, bool parsePortOnly)
    {
        int hostStart = start;
        bool inBrackets = false;
        for (; start < end; start++)
        {
            char c = text[start];
            switch (c)
            {
                case ']':
                    inBrackets = false;
                    break;
                case '[':
                    inBrackets = true;
                    break;
                case ':':
                    if (!inBrackets)
                    {
                        if (!TryNormalizeHost(text, hostStart, start - hostStart, out host))
                        {
                            return false;
                        }
                        if (!hostOnly)
                        {
                            return ParsePort(text, start + 1, end, parsePortOnly);
                        }
                        return true;
                    }
                    break;
                // A path, query or fragment delimiter ends the host and clears the port. The
                // result is false when the host is empty, even if the path parsed.
                case '#':
                case '/':
                case '?':
                case '\\':
                    {
                        if (!TryNormalizeHost(text, hostStart, start - hostStart, out host))
                        {
                            return false;
                        }
                        bool isEmpty = string.IsNullOrEmpty(host);
                        if (!hostOnly)
                        {
                            port = string.Empty;
                            return ParsePath(text, start, end, false) && !isEmpty;
                        }
                        return !isEmpty;
                    }
            }
        }
        // When the text ends inside the host and hostOnly is false, path, port, query and fragment
        // are cleared so no base values remain.
        if (!TryNormalizeHost(text, hostStart, start - hostStart, out host))
        {
            return false;
        }
        if (!hostOnly)
        {
            path = string.Empty;
            port = string.Empty;
            query = null;
            fragment = null;
        }
        return true;
    }

    /// <summary>
    /// Only digits are accepted before a delimiter. Any other character returns false before port
    /// is changed.
    /// </summary>
    private bool ParsePort(string text, int start, int end, bool portOnly)
    {
        int portStart = start;
        while (start < end)
        {
            char c = text[start];
            if (c == '?' || c == '/' || c == '\\' || c == '#')
            {
                break;
            }
            if (CharRules.IsDigit(c))
            {
                start++;
                continue;
            }
            return false;
        }
        // A port equal to the scheme's entry in KeyValueMap is dropped, so BuildString omits it.
        port = TrimLeadingZeros(text, portStart, start - portStart);
        if (KeyValueMap.Lookup(scheme) == port)
        {
            port = string.Empty;
        }
        if (!portOnly)
        {
            // Path is cleared so ParsePath does not merge what follows with a base path.
            path = string.Empty;
            return ParsePath(text, start, end, false);
        }
        return true;
    }

    /// <summary>
    /// Builds the path as a list of segments, resolves parent and current segments, and stores the
    /// list joined with a string-table separator. A leading '/' or '\\' is skipped and marks the
    /// path as absolute.
    /// </summary>
    private bool ParsePath(string text, int start, int end, bool pathOnly)
    {
        int pathStart = start;
        if (start < end && (text[start] == '/' || text[start] == '\\'))
        {
            start++;
        }
        System.Collections.Generic.List<string> segments = new System.Collections.Generic.List<string>();
        // Relative text with no leading slash starts from the base path minus its last segment,
        // unless pathOnly is set. Base "a/b/c" with text "d" gives segments a, b and d. A base
        // path without '/' contributes nothing.
        if (!pathOnly && !string.IsNullOrEmpty(path) && start - pathStart == 0)
        {
            string[] baseSegments = path.Split('/');
            if (baseSegments.Length > 1)
            {
                segments.AddRange(baseSegments);
                segments.RemoveAt(baseSegments.Length - 1);
            }
        }
        int baseCount = segments.Count;
        System.Text.StringBuilder segment = new System.Text.StringBuilder();
        for (; start <= end; start++)
        {
            char c = ((start != end) ? text[start] : '\uffff');
            bool stop = !pathOnly && (c == '#' || c == '?');
            if (c == '\uffff' || c == '/' || c == '\\' || stop)
            {
                string value = segment.ToString();
                bool directoryEnd = false;
                StringUtil.ClearBuilder(segment);
                // Encoded forms are matched case-insensitively and replaced by the plain segment
                // strings before the checks below.
                if (StringUtil.EqualsIgnoreCaseText(value, EncodedCurrentSegment))
                {
                    value = CurrentSegment;
                }
                else if (StringUtil.EqualsIgnoreCaseText(value, EncodedParentSegments[0]) || StringUtil.EqualsIgnoreCaseText(value, EncodedParentSegments[1]) || StringUtil.EqualsIgnoreCaseText(value, EncodedParentSegments[2]))
                {
                    value = ParentSegment;
                }
                // ParentSegment removes the previous segment, or nothing when none is left, and
                // CurrentSegment adds nothing. When either is not followed by a slash, an empty
                // segment is added so the path ends in a separator.
                if (StringUtil.EqualsOrdinal(value, ParentSegment))
                {
                    if (segments.Count > 0)
                    {
                        segments.RemoveAt(segments.Count - 1);
                    }
                    directoryEnd = true;
                }
                else if (!StringUtil.EqualsOrdinal(value, CurrentSegment))
                {
                    // For ConfigKeys.dgf, a first new segment made of a letter and '|' becomes a
                    // drive with ':', and the base segments are discarded.
                    if (StringUtil.EqualsOrdinal(scheme, ConfigKeys.dgf) && segments.Count == baseCount && value.Length == 2 && CharRules.IsLetter(value[0]) && value[1] == '|')
                    {
                        value = value.Replace('|', ':');
                        segments.Clear();
                    }
                    segments.Add(value);
                }
                else
                {
                    directoryEnd = true;
                }
                if (directoryEnd && c != '/' && c != '\\')
                {
                    segments.Add(string.Empty);
                }
                if (stop)
                {
                    break;
                }
                continue;
            }
            // Valid %XX triples are kept as written. Other characters that IsUriPathChar rejects
            // are percent-encoded as UTF-8.
            if (c == '%' && start + 2 < end && CharRules.IsHexDigit(text[start + 1]) && CharRules.IsHexDigit(text[start + 2]))
            {
                segment.Append(text[start++]).Append(text[start++]).Append(text[start]);
            }
            else if (CharRules.IsUriPathChar(c))
            {
                segment.Append(c);
            }
            else
            {
                start += PercentEncode(segment, text, start);
            }
        }
        path = string.Join(StringTable2.fmp(1901544241), segments.ToArray());
        // The loop only leaves early through a '?' or '#' stop, so here start points at that
        // character.
        if (start < end)
        {
            if (text[start] == '?')
            {
                return ParseQuery(text, start + 1, end, false);
            }
            return ParseFragment(text, start + 1, end);
        }
        return true;
    }

    /// <summary>
    /// hasFragment is reassigned for every character, so after the loop it is true only when the
    /// loop broke at '#'.
    /// </summary>
    private bool ParseQuery(string text, int start, int end, bool queryOnly)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        bool hasFragment = false;
        for (; start < end; start++)
        {
            char c = text[start];
            hasFragment = !queryOnly && text[start] == '#';
            if (hasFragment)
            {
                break;
            }
            if (CharRules.IsUriSafeChar(c))
            {
                builder.Append(c);
            }
            else
            {
                start += PercentEncode(builder, text, start);
            }
        }
        query = builder.ToString();
        if (!hasFragment)
        {
            return true;
        }
        return ParseFragment(text, start + 1, end);
    }

    private bool ParseFragment(string text, int start, int end)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for (; start < end; start++)
        {
            char c = text[start];
            switch (c)
            {
                default:
                    builder.Append(c);
                    break;
                case '\0':
                case '\uffff':
                    break;
            }
        }
        fragment = builder.ToString();
        return true;
    }

    /// <summary>
    /// Trims characters U+0000 through U+0020 from both ends, then removes tabs, line feeds and
    /// carriage returns anywhere in the text.
    /// </summary>
    private static string StripControlChars(string text)
    {
        string trimmed = text.Trim(TrimChars);
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        foreach (char c in trimmed)
        {
            switch (c)
            {
                default:
                    builder.Append(c);
                    break;
                case '\t':
                case '\n':
                case '\r':
                    break;
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// Replaces %XX triples in place on the UTF-8 bytes and decodes the result as UTF-8, so %C3%A9
    /// becomes one character. For "a%41b" the bytes compact to a, 0x41, b, and length drops from 5
    /// to 3.
    /// </summary>
    private static string PercentDecode(string text)
    {
        byte[] bytes = CharsetEncodings.Utf8NoBom.GetBytes(text);
        int length = bytes.Length;
        int readIndex = 0;
        int writeIndex = 0;
        while (readIndex < bytes.Length)
        {
            char c = (char)bytes[readIndex];
            if (c == '%' && readIndex + 2 < bytes.Length && CharRules.IsHexDigit((char)bytes[readIndex + 1]) && CharRules.IsHexDigit((char)bytes[readIndex + 2]))
            {
                int value = CharRules.HexDigitValue((char)bytes[readIndex + 1]) * 16 + CharRules.HexDigitValue((char)bytes[readIndex + 2]);
                c = (char)value;
                readIndex += 2;
                length -= 2;
            }
            bytes[writeIndex] = (byte)c;
            readIndex++;
            writeIndex++;
        }
        return CharsetEncodings.Utf8NoBom.GetString(bytes, 0, length);
    }

    /// <summary>
    /// Encodes the character at index, or the surrogate pair that starts there, as UTF-8 bytes.
    /// Each byte is written as '%' plus the byte formatted with a string-table format. Returning
    /// count - 1 makes the caller's loop increment land after a pair.
    /// </summary>
    private static int PercentEncode(System.Text.StringBuilder builder, string text, int index)
    {
        int count = (char.IsSurrogatePair(text, index) ? 2 : 1);
        byte[] bytes = CharsetEncodings.Utf8NoBom.GetBytes(text.Substring(index, count));
        for (int i = 0; i < bytes.Length; i++)
        {
            builder.Append('%').Append(bytes[i].ToString(StringTable2.fmp(1901583007)));
        }
        return count - 1;
    }

    /// <summary>
    /// An empty host is accepted as empty, and text enclosed in '[' and ']' is kept verbatim.
    /// </summary>
    private static bool TryNormalizeHost(string text, int start, int length, out string result)
    {
        if (length == 0)
        {
            result = string.Empty;
            return true;
        }
        if (length > 1 && text[start] == '[' && text[start + length - 1] == ']')
        {
            result = text.Substring(start, length);
            return true;
        }
        // The percent-decoded host keeps only letters, digits, '-', '_', '.' and characters that
        // EscapeTable.efp maps, which are written as their mapped value. The host is rejected if
        // it then contains any listed character, and in that case result holds the raw text. An
        // accepted host is lowercased.
        string decoded = PercentDecode(text.Substring(start, length));
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for (int i = 0; i < decoded.Length; i++)
        {
            char c = decoded[i];
            char mapped = c;
            if (CharRules.IsAlphanumeric(c) || CharRules.IsAnyOf(c, '-', '_', '.') || EscapeTable.efp.TryGetValue(c, out mapped))
            {
                builder.Append(mapped);
            }
        }
        string filtered = builder.ToString();
        StringUtil.ClearBuilder(builder);
        for (int i = 0; i < filtered.Length; i++)
        {
            char c = filtered[i];
            switch (c)
            {
                case '\0':
                case '\t':
                case '\n':
                case '\r':
                case ' ':
                case '#':
                case '%':
                case '/':
                case ':':
                case '?':
                case '@':
                case '[':
                case '\\':
                case ']':
                    result = text.Substring(start, length);
                    return false;
            }
            builder.Append(char.ToLowerInvariant(c));
        }
        result = builder.ToString();
        return true;
    }

    /// <summary>
    /// Collapses leading zeros but keeps one digit: "0080" gives "80", "000" gives "0", and an
    /// empty run gives an empty string.
    /// </summary>
    private static string TrimLeadingZeros(string text, int start, int length)
    {
        char[] chars = new char[length];
        int count = 0;
        int end = start + length;
        for (int i = start; i < end; i++)
        {
            if (count == 1 && chars[0] == '0')
            {
                chars[0] = text[i];
            }
            else
            {
                chars[count++] = text[i];
            }
        }
        return new string(chars, 0, count);
    }

    static UriReference()
    {
        CurrentSegment = StringTable2.fmp(1901581401);
        EncodedCurrentSegment = StringTable2.fmp(1901477422);
        ParentSegment = StringTable2.fmp(1901477336);
        EncodedParentSegments = new string[3]
        {
            StringTable2.fmp(1901477315),
            StringTable2.fmp(1901477326),
            StringTable2.fmp(1901477371)
        };
        EmptyBase = new UriReference(string.Empty, string.Empty, string.Empty);
        TrimChars = new char[33]
        {
            '\0', '\u0001', '\u0002', '\u0003', '\u0004', '\u0005', '\u0006', '\a', '\b', '\t',
            '\n', '\u000b', '\f', '\r', '\u000e', '\u000f', '\u0010', '\u0011', '\u0012', '\u0013',
            '\u0014', '\u0015', '\u0016', '\u0017', '\u0018', '\u0019', '\u001a', '\u001b', '\u001c', '\u001d',
            '\u001e', '\u001f', ' '
        };
    }
}

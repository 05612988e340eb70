using System;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Represents a parsed <b>URL</b> and gives access to each of its components.
/// </summary>
[ComVisible(true)]
[Exposed]
[DomName("Url")]
[ApiVersion(ApiVersionKind.Stable)]
internal class Url : CssBaseObject
{
  internal UrlRecord Parts;
  private readonly QueryParams searchParams;
  private string input;
  private string baseInput;

  /// <summary>
  /// The base is parsed before the input so that the input can be resolved against it. A base that
  /// fails to parse throws before the input is looked at. A null base means the input is parsed on
  /// its own.
  /// </summary>
  internal Url(string input, string baseInput, UrlParser parser)
  {
    SetInput(input);
    SetBaseInput(baseInput);

    UrlRecord baseRecord = null;
    ParseResult<UrlRecord> result;

    if (baseInput != null)
    {
      result = parser.hchp(baseInput);

      if (result.egge())
      {
        ThrowHelper.ThrowFormatted4(StringTable2.ezih(936586830), new object[] { baseInput });
      }

      baseRecord = result.eggg();
    }

    result = parser.hchp(input, baseRecord);

    if (result.egge())
    {
      ThrowHelper.ThrowFormatted4("Invalid URL input:", new object[] { input });
    }

    Parts = result.eggg();
    // A null query is passed as an empty string. The parameter object is created once here, and
    // Href later refills this same instance rather than replacing it.
    searchParams = new QueryParams(Parts.gkrb ?? string.Empty) { dnrt = this };
  }

  internal string GetInput() => this.input;

  internal void SetInput(string value) => this.input = value;

  internal string GetBaseInput() => this.baseInput;

  internal void SetBaseInput(string value) => this.baseInput = value;

  #region --- Properties ---

  /// <summary>
  /// Gets the serialization of the URL's origin.
  /// </summary>
  [DomName("origin")]
  public String Origin => new OriginCalculator().baca(Parts.gkrl());

  /// <summary>
  /// Gets or sets the URL's username.
  /// </summary>
  [DomName("username")]
  public String Username
  {
    get => Parts.gkrp();
    set
    {
      // When gkrn() reports true, the assignment is ignored silently and no exception is raised.
      if (Parts.gkrn())
      {
        return;
      }

      Parts.gkrq(value);
    }
  }

  /// <summary>
  /// Gets or sets the URL's password.
  /// </summary>
  [DomName("password")]
  public String Password
  {
    get => Parts.gkrr();
    set
    {
      if (Parts.gkrn())
      {
        return;
      }

      Parts.gkrs(value);
    }
  }

  /// <summary>
  /// Gets or sets the URL's scheme. This format is <code>scheme:</code>.
  /// </summary>
  [DomName("protocol")]
  public String Protocol
  {
    get => Parts.gkri + ":";
    // The ':' terminator is appended before parsing, so "https" is parsed as "https:".
    set => new UrlParser().hchp(value + ":", null, null, Parts, UrlComponent.ejvn);
  }

  /// <summary>
  /// Gets or sets the host name together with the port, if one is set.
  /// </summary>
  [DomName("host")]
  public String Host
  {
    get
    {
      var myResult = default(System.String);
      var trgUrl = this.Parts;

      // A null host reads as an empty string, never null. The port is appended only when one is
      // set, so host "a.test" with port 8080 reads "a.test:8080".
      if (trgUrl.gkrd == null)
      {
        return string.Empty;
      }

      if (trgUrl.gkrf == null)
      {
        return new HostEncoder().bfon(trgUrl.gkrd);
      }

      var myBuilder = StringBuilderPool.awbo();

      myBuilder.Append(new HostEncoder().bfon(trgUrl.gkrd));
      myBuilder.Append(':');
      myBuilder.Append(trgUrl.gkrf);

      var myInnerResult = myBuilder.ToString();

      myResult = myInnerResult;
      // The builder goes back to the pool only after ToString, and it must not be touched after
      // this call.
      StringBuilderPool.awbp(myBuilder);

      return myResult;
    }

    set
    {
      // When gkrg is true, the host, hostname and pathname setters all ignore the value.
      if (Parts.gkrg)
      {
        return;
      }

      new UrlParser().hchp(value, null, null, Parts, UrlComponent.ejve);
    }
  }

  /// <summary>
  /// Gets or sets the URL's host name.
  /// </summary>
  [DomName("hostname")]
  public String Hostname
  {
    get
    {
      if (Parts.gkrd == null)
      {
        return string.Empty;
      }

      return new HostEncoder().bfon(this.Parts.gkrd);
    }

    set
    {
      if (Parts.gkrg)
      {
        return;
      }

      new UrlParser().hchp(value, null, null, Parts, UrlComponent.ejvd);
    }
  }

  /// <summary>
  /// Gets or sets the URL's port, or an empty string if none is set.
  /// </summary>
  [DomName("port")]
  public String Port
  {
    get
    {
      if (Parts.gkrf == null)
      {
        return string.Empty;
      }

      var myResult = this.Parts.gkrf.ToString();

      return myResult;
    }

    set
    {
      if (Parts.gkrn())
      {
        return;
      }

      var portValue = value;

      // An empty or null value clears the port first, and the parser still runs with that value.
      if (string.IsNullOrEmpty(portValue))
      {
        Parts.gkrf = null;
      }

      new UrlParser().hchp(value, null, null, Parts, UrlComponent.ejvj);
    }
  }

  /// <summary>
  /// Gets or sets the URL's path.
  /// </summary>
  [DomName("pathname")]
  public String Pathname
  {
    get
    {
      // When gkrg is true, the path is a single entry returned as-is with no leading '/'.
      // Otherwise each segment gets a '/' prefix, so segments "a" and "b" give "/a/b", and no
      // segments give "".
      if (Parts.gkrg)
      {
        return Parts.gkrh[0].ToString();
      }

      if (Parts.gkrh.Count == 0)
      {
        return string.Empty;
      }

      var myPath = default(StringBuilder);
      var builder = StringBuilderPool.awbo();

      foreach (StringBuilder part in Parts.gkrh)
      {
        myPath = part;
        builder.Append('/');
        builder.Append(myPath.ToString());
      }

      var myResult = builder.ToString();

      StringBuilderPool.awbp(builder);

      return myResult;
    }

    set
    {
      if (Parts.gkrg)
      {
        return;
      }

      // The old segments are cleared first, so parsing builds the new path from scratch.
      Parts.gkrh.Clear();
      new UrlParser().hchp(value, null, null, Parts, UrlComponent.ejvh);
    }
  }

  /// <summary>
  /// Gets or sets the query part of the URL, prefixed by <code>'?'</code>.
  /// </summary>
  [DomName("search")]
  public String Search
  {
    get
    {
      if (string.IsNullOrEmpty(Parts.gkrb))
      {
        return string.Empty;
      }

      var myResult = "?" + Parts.gkrb;

      return myResult;
    }

    set
    {
      var trgUrl = Parts;

      // An empty or null value sets the query to null and empties the parameters, so Search reads
      // "" afterwards.
      if (string.IsNullOrEmpty(value))
      {
        trgUrl.gkrb = null;
        searchParams.dnrs.Clear();
        return;
      }

      // Only one leading '?' is dropped, so "?a=1" and "a=1" give the same query. The query is set
      // to an empty, non-null string before parsing, and the parameter list is replaced from the
      // same text.
      var mySearch = value[0] == '?' ? value.Remove(0, 1) : value;

      trgUrl.gkrb = string.Empty;
      new UrlParser().hchp(mySearch, null, null, trgUrl, UrlComponent.ejvk);
      searchParams.dnrs = new QueryParser().byqf(mySearch);
    }
  }

  /// <summary>
  /// Serializes the URL.
  /// </summary>
  /// <returns>Returns a <see cref="string">string</see> representing the serialized URL.</returns>
  [DomName("toJSON")]
  public string ToJSON() => new UrlSerializer().aotf(Parts);

  /// <summary>
  /// Gets or sets the fragment identifier of the URL, prefixed by <code>'#'</code>.
  /// </summary>
  [DomName("hash")]
  public String Hash
  {
    get
    {
      if (string.IsNullOrEmpty(Parts.gkrc))
      {
        return string.Empty;
      }

      var myResult = "#" + Parts.gkrc;

      return myResult;
    }

    set
    {
      if (string.IsNullOrEmpty(value))
      {
        Parts.gkrc = null;
        return;
      }

      // Only one leading '#' is dropped. The fragment is set to an empty, non-null string before
      // parsing.
      var myHash = value[0] == '#' ? value.Remove(0, 1) : value;

      Parts.gkrc = string.Empty;
      new UrlParser().hchp(myHash, null, null, Parts, UrlComponent.ejvc);
    }
  }

  /// <summary>
  /// Gets the URL's query parameters.
  /// </summary>
  [DomName("searchParams")]
  public IUrlSearchParams SearchParams => searchParams;

  /// <summary>
  /// Gets or sets the whole serialized URL.
  /// </summary>
  [DomName("href")]
  public String Href
  {
    get => ToJSON();

    set
    {
      var parser = new UrlParser();
      var resource = parser.hchp(value);

      // An invalid value throws before the record or the parameters change.
      if (resource.egge())
      {
        ThrowHelper.ThrowFormatted4("Invalid URL input:", new object[] { value });
      }

      // The whole record is replaced, but the parameter object stays the same instance. Its list
      // is cleared and then refilled only when the new URL has a query.
      this.Parts = resource.eggg();
      searchParams.dnrs.Clear();

      if (Parts.gkrb != null)
      {
        searchParams.dnrs = new QueryParser().byqf(Parts.gkrb);
      }
    }
  }

  #endregion

  /// <inheritdoc/>
  public override string ToString() => Href;

  /// <inheritdoc/>
  public override Boolean Equals(Object obj) =>
    IsSameAs(obj as Url);

  /// <summary>
  /// Equals always uses the non-strict comparison. A null argument, or one that is not a Url,
  /// compares unequal.
  /// </summary>
  internal Boolean IsSameAs(Url other) =>
    CompareUrls(other, false);

  internal Boolean CompareUrls(Url other, Boolean responsiveness)
  {
    if (other is null)
    {
      return false;
    }

    if (ReferenceEquals(this, other))
    {
      return true;
    }

    return Parts.gkrv(other.Parts, responsiveness);
  }

  /// <inheritdoc/>
  public override Int32 GetHashCode() => Parts.GetHashCode();

  /// <summary>
  /// These are thin wrappers over instance members. AreEquivalent passes strictMode straight
  /// through to CompareUrls.
  /// </summary>
  internal static class UrlHelpers
  {
    public static bool AreEquivalent(Url instance, Url otherUrl, bool strictMode) => instance.CompareUrls(otherUrl, strictMode);

    public static bool HasOpaquePath(Url instance) => instance.Parts.gkrg;

    public static bool HasCredentials(Url instance) => instance.Parts.gkrn();

    public static string ToInputString(Url instance) => instance.GetInput();
  }
}

/*
 * Maps a requested font family and style to a substitute by scanning configured entries. Each
 * entry's source and target are three underscore-separated parts: family, weight and slant. A
 * source matches when its family equals the request and each of its style parts is either a
 * wildcard token or the token derived from the requested style. The first match supplies the
 * target family and may add bold or italic to the requested style.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

sealed class FontResolver2 : VersionedProtocolBase
{
  /// <summary>
  /// Family names and style tokens are compared with invariant culture, ignoring case. The wildcard
  /// check alone uses case-sensitive equality.
  /// </summary>
  private static StringComparison Comparison = StringComparison.InvariantCultureIgnoreCase;

  internal override ConfigNode2 Clone() => (ConfigNode2) new FontResolver2();

  internal override string[] GetSupportedNames() => new string[1]
  {
    ProviderDescriptor2.GetDisplayName()
  };

  internal static string GetDefaultFamilyName()
  {
    return StringTable5.Lookup(-843614779);
  }

  internal override string __n16eab3381e3b27ffdec9deab()
  {
    return FontResolver2.GetDefaultFamilyName();
  }

  /// <summary>
  /// Only the bold bit matters here. GetSlantToken below does the same for italic, and both return
  /// the same token when their bit is absent.
  /// </summary>
  private string GetWeightToken(FontStyle a)
  {
    switch (a & FontStyle.Bold)
    {
      case FontStyle.Regular:
        return StringTable5.Lookup(-844725559);
      default:
        return StringTable5.Lookup(-844748619);
    }
  }

  private string GetSlantToken(FontStyle a)
  {
    switch (a & FontStyle.Italic)
    {
      case FontStyle.Regular:
        return StringTable5.Lookup(-844725559);
      default:
        return StringTable5.Lookup(-844748461);
    }
  }

  internal bool TryResolveFont(string a, FontStyle b, out string c, out FontStyle d)
  {
    EntryCollection3 entries = this.cfpw(StringTable5.Lookup(-843614762));
    c = (string) null;
    d = b;
    foreach (ChildNode5 child in entries.GetItems())
    {
      ConfigSource source = (ConfigSource) child;
      if (!string.IsNullOrEmpty(source.cmnv()))
      {
        if (!string.IsNullOrEmpty(source.cmnw()))
        {
          string[] strArray1 = source.cmnv().Split('_');
          if (strArray1.Length == 3)
          {
            if (a.Equals(strArray1[0], FontResolver2.Comparison) && (StringTable5.Lookup(-844755688).Equals(strArray1[1]) || strArray1[1].Equals(this.GetWeightToken(b), FontResolver2.Comparison)) && (StringTable5.Lookup(-844755688).Equals(strArray1[2]) || strArray1[2].Equals(this.GetSlantToken(b), FontResolver2.Comparison)))
            {
              string[] strArray2 = source.cmnw().Split('_');
              // A matching source whose target does not split into three parts ends the whole
              // search with false, without trying later entries.
              if (strArray2.Length != 3)
                return false;
              // Flags are only added to the requested style and never removed, so a bold request
              // stays bold whatever the target says.
              if (strArray2[1].Equals(StringTable5.Lookup(-844748619), FontResolver2.Comparison))
                d |= FontStyle.Bold;
              if (strArray2[2].Equals(StringTable5.Lookup(-844748461), FontResolver2.Comparison))
                d |= FontStyle.Italic;
              c = strArray2[0];
              return true;
            }
          }
        }
      }
    }
    return false;
  }
}

/*
 * Holds a page address either as a parsed Uri or as raw text kept in the base class's value, and
 * bases equality and hashing on both. Its nested factory turns parsed text into a PageUri. When
 * the parse context supplies a base PageUri, relative text is resolved against it.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml;

internal sealed class PageUri : AddressBase
{
    private readonly Uri uri;

    protected PageUri(Uri uri) => this.uri = uri;

    /// <summary>
    /// The Uri is parsed only when the flag is set and the text is non-empty; otherwise the text is
    /// stored unparsed as the value.
    /// </summary>
    private PageUri(string uriString, bool dummy)
    {
        if (dummy && !string.IsNullOrEmpty(uriString))
            this.uri = new Uri(uriString);
        else
            this.SetValue(uriString);
    }

    public override string GetAddress()
    {
        return this.uri == (Uri) null ? this.GetValue() : this.uri.ToString();
    }

    public override string ToString() => this.GetAddress();

    public override int GetHashCode()
    {
        // Combines the value hash v and the Uri hash u with multiplier 31, which gives 961 + 31v +
        // u.
        return 31 /*0x1F*/ * (31 /*0x1F*/ * 1 + HashHelper.GetHash((object) this.GetValue())) + HashHelper.GetHash((object) this.uri);
    }

    public override bool Equals(object obj)
    {
        if (obj == null || !(obj is PageUri))
            return false;
        PageUri other = (PageUri) obj;
        return HashHelper.AreEqual((object) this.GetValue(), (object) other.GetValue()) && HashHelper.AreEqual((object) this.uri, (object) other.uri);
    }

    internal sealed class UrlFactory : FactoryBase
    {
        public override AddressBase Create(
          ParseContext nr,
          string s,
          ObjectPath ctx)
        {
            AddressBase result;
            // Text that matches the pattern is kept as raw text, with no decoding or resolving.
            if (System.Text.RegularExpressions.Regex.Match(s, StringTable2.GetString(735935488)).Success)
                result = (AddressBase) new PageUri(s, false);
            else
                try
                {
                    string uri = UrlDecoder.Decode(s);
                    PageUri baseUri = (PageUri) nr.GetProperty(275, true, false);
                    if (baseUri != null)
                    {
                        // The resolved address becomes the Uri and the original text is kept as
                        // the value, so both take part in Equals and GetHashCode.
                        result = (AddressBase) new PageUri(new XmlUrlResolver().ResolveUri(baseUri.uri, uri));
                        result.SetValue(s);
                    }
                    else
                        result = (AddressBase) new PageUri(s, false);
                }
                catch (Exception)
                {
                    // Any failure while decoding, casting property 275 or resolving is reported as
                    // a ParseException.
                    throw new ParseException(StringTable2.GetString(735935522));
                }

            return result;
        }
    }
}

/*
 * Base for save writers that keeps a header and trailer string and supplies static helpers for
 * document metadata. WriteXmpMetadata checks the context's parent and its existing metadata
 * stream, cleans the stored settings, moves their dates to zero offset, fills an XmpMetadata tree
 * with schemas and fields, reads some values back into the settings and writes the tree into the
 * catalog. GetDocumentIdentity sets the trailer from a hash built on the current time and sets the
 * header from a stored entry, or else to the trailer. Subclasses supply Save.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using DraneZo;

internal abstract class MetadataWriterBase : ISaveWriter
{
    private string header;
    private string trailer;

    public abstract void Save(IBinaryStream p0, IPageContext p1, DraneZo.SaveOptions p2);

    /// <summary>
    /// Both strings start empty rather than null.
    /// </summary>
    protected MetadataWriterBase()
    {
        this.SetHeader(String.Empty);
        this.SetTrailer(String.Empty);
    }

    protected string GetHeader()
    {
        return this.header;
    }

    protected void SetHeader(string a)
    {
        this.header = a;
    }

    protected string GetTrailer()
    {
        return this.trailer;
    }

    protected void SetTrailer(string a)
    {
        this.trailer = a;
    }

    /// <summary>
    /// Adds schema b with value c only when nothing is stored under b yet, so an existing schema is
    /// kept as it is.
    /// </summary>
    private static void EnsureSchema(XmpMetadata a, string b, string c)
    {
        if (a.GetProperty(b) == null)
        {
            a.AddSchema(b, c);
        }
    }

    /// <summary>
    /// A null value leaves any existing entry untouched instead of clearing it.
    /// </summary>
    private static void SetIfNotNull(XmpMetadata a, string b, string c)
    {
        if (null != c)
        {
            a[b] = new XmpValue(c, true);
        }
    }

    /// <summary>
    /// Builds a container node holding value d for schema b and field c, adds one qualifier to its
    /// first item, removes the entry found under the formatted b/c key and appends the new node to
    /// the current node; a null d changes nothing.
    /// </summary>
    private static void ReplaceField(XmpMetadata a, string b, string c, string d, XmpContainerKind e)
    {
        if (null == d)
        {
            return;
        }
        XmpFieldNode f = new XmpFieldNode(new XmpField(b, c, a.GetProperty(b), new XmpValue[1]
        {
            new XmpValue(d, true)
        }), (INamespaceResolver)a.GetCurrentNode(), e);
        XmpField g = new XmpField(StringTable5.Lookup(-844734444), StringTable5.Lookup(-844722838), StringTable5.Lookup(-844943202), (XmpValue)StringTable5.Lookup(-844358145));
        f[0].AddQualifier(g);
        a.Remove(string.Format(StringTable5.Lookup(-845092961), (object)b, (object)c));
        a.GetCurrentNode().AddChild(f);
    }

    /// <summary>
    /// Finds the node at the looked-up prefix plus c, keeps its text (or its first attribute's
    /// value when the text is empty), empties it, nests one new element per name in d, each inside
    /// the one before, and puts the saved text in the innermost; one name also gets an attribute.
    /// </summary>
    private static void WrapNodeText(XmlDocument a, XmlNamespaceManager b, string c, string[] d)
    {
        XmlNode node = a.SelectSingleNode(StringTable5.Lookup(-844929684) + c, b);
        if (node != null)
        {
            var str1 = StringTable5.Lookup(-844225082);
            var innerText = node.InnerText;
            if (innerText == string.Empty && node.Attributes.Count > 0)
                innerText = node.Attributes[0].Value;
            // RemoveAll drops attributes as well as children, which is why the text and attribute
            // value are captured first.
            node.RemoveAll();
            foreach (var str2 in d)
            {
                var element = a.CreateElement(str2, str1);
                if (str2 == StringTable5.Lookup(-845085719))
                {
                    var attribute = a.CreateAttribute(StringTable5.Lookup(-844710217));
                    attribute.Value = StringTable5.Lookup(-844358145);
                    element.Attributes.Append(attribute);
                }
                node.AppendChild(element);
                // Moving node down makes the next element a child of the one just added rather
                // than a sibling.
                node = element;
            }
            var textNode = a.CreateTextNode(innerText);
            node.AppendChild(textNode);
        }
    }

    private static string TrimOrNull(string a)
    {
        return a != null ? a.Trim() : (string)null;
    }

    public static void WriteXmpMetadata(IPageContext a)
    {
        // Nothing is written for a context without a parent or with an encrypted parent.
        if (a.GetParent() == null || a.GetParent().GetEncryption() != null)
        {
            return;
        }
        ISettingsStore xmp = PdfObjectFactory.GetSettings(a);
        if (!xmp.IsEnabled())
            xmp.SetModifiedDate(DateTime.Now);
        CatalogObject catalog = a.GetCanvas();
        if (catalog.GetMetadataObject() == null)
            return;
        bool flag1;
        bool flag2;
        // The old metadata stream is decoded and searched for marker strings; flag1 also implies
        // flag2, and without flag2 the method stops before changing anything else.
        var reader = new StreamReader(catalog.GetMetadataObject().GetStream().Decode());
        try
        {
            var end = reader.ReadToEnd();
            flag1 = end.Contains(StringTable5.Lookup(-844159637));
            flag2 = flag1 || end.Contains(StringTable5.Lookup(-845083441)) || end.Contains(StringTable5.Lookup(-844358257));
        }
        finally
        {
            ((IDisposable)reader).Dispose();
        }
        if (!flag2)
            return;
        // Every object that is not free and has no owner is given the parent as owner before the
        // metadata is rebuilt.
        foreach (PdfObject current in a.GetParent().AsDictionary().Values())
        {
            if (current.IsFree())
                continue;
            if (current.GetOwner() == null)
                current.SetOwner(a.GetParent());
        }
        XmpMetadata xmpMetadata = a.GetCanvas().GetXmpMetadata();
        // A missing or empty stored tree is replaced by a new one, so the schemas are always added
        // to a tree that can be saved.
        if (xmpMetadata == null || xmpMetadata.GetStoredNodeCount() == 0)
            xmpMetadata = new XmpMetadata();
        EnsureSchema(xmpMetadata, StringTable5.Lookup(-844117098), StringTable5.Lookup(-844104595));
        EnsureSchema(xmpMetadata, StringTable5.Lookup(-844942692), StringTable5.Lookup(-844224599));
        EnsureSchema(xmpMetadata, StringTable5.Lookup(-844731965), StringTable5.Lookup(-844731940));
        EnsureSchema(xmpMetadata, StringTable5.Lookup(-844225232), StringTable5.Lookup(-844225082));
        EnsureSchema(xmpMetadata, StringTable5.Lookup(-844750654), StringTable5.Lookup(-844165696));
        EnsureSchema(xmpMetadata, StringTable5.Lookup(-844358236), StringTable5.Lookup(-844121970));
        EnsureSchema(xmpMetadata, StringTable5.Lookup(-844358224), StringTable5.Lookup(-844358065));
        EnsureSchema(xmpMetadata, StringTable5.Lookup(-844358027), StringTable5.Lookup(-844358142));
        EnsureSchema(xmpMetadata, StringTable5.Lookup(-844167382), StringTable5.Lookup(-844111737));
        // Text settings are trimmed and have invalid characters replaced with spaces, and the
        // cleaned values are stored back so the fields below and the settings agree.
        xmp.SetLocation(StringExtensions.ReplaceInvalidCharsWithSpace(TrimOrNull(xmp.GetLocation())));
        xmp.SetAuthorName(StringExtensions.ReplaceInvalidCharsWithSpace(TrimOrNull(xmp.GetAuthorName())));
        xmp.SetOrganization(StringExtensions.ReplaceInvalidCharsWithSpace(TrimOrNull(xmp.GetOrganization())));
        xmp.SetContactInfo(StringExtensions.ReplaceInvalidCharsWithSpace(TrimOrNull(xmp.GetContactInfo())));
        ReplaceField(xmpMetadata, StringTable5.Lookup(-844731965), StringTable5.Lookup(-844710474), xmp.GetLocation(), XmpContainerKind.Alternative);
        ReplaceField(xmpMetadata, StringTable5.Lookup(-844731965), StringTable5.Lookup(-844728507), xmp.GetAuthorName(), XmpContainerKind.Alternative);
        ReplaceField(xmpMetadata, StringTable5.Lookup(-844731965), StringTable5.Lookup(-844731958), xmp.GetOrganization(), XmpContainerKind.Unordered);
        SetIfNotNull(xmpMetadata, StringTable5.Lookup(-845083532), xmp.GetNotes());
        SetIfNotNull(xmpMetadata, StringTable5.Lookup(-845083545), xmp.GetContactInfo());
        string dateFormat = StringTable5.Lookup(-844883947);
        // The created date is shifted by its offset to zero offset, e.g. 10:00 with offset +02:00
        // becomes 08:00; if that throws, the current local time minus the local base UTC offset is
        // used instead.
        try
        {
            xmp.SetCreatedDate(xmp.GetCreatedDate().Add(-xmp.GetCreatedOffset()));
            xmp.SetCreatedOffset(TimeSpan.Zero);
        }
        catch (Exception)
        {
            DateTime now = DateTime.Now;
            xmp.SetCreatedDate(now.Add(-TimeZoneInfo.Local.BaseUtcOffset));
            xmp.SetCreatedOffset(TimeSpan.Zero);
        }
        // The modified date gets the same shift but has no fallback, so an exception here
        // propagates to the caller.
        xmp.SetModifiedDate(xmp.GetModifiedDate().Add(-xmp.GetModifiedOffset()));
        xmp.SetModifiedOffset(TimeSpan.Zero);
        xmp.SetAuthorEmail(StringExtensions.ReplaceInvalidCharsWithSpace(xmp.GetAuthorEmail()));
        SetIfNotNull(xmpMetadata, StringTable5.Lookup(-845085866), PdfUtilities.FormatDateParts(xmp.GetCreatedDate(), dateFormat));
        SetIfNotNull(xmpMetadata, StringTable5.Lookup(-845085855), PdfUtilities.FormatDateParts(xmp.GetModifiedDate(), dateFormat));
        SetIfNotNull(xmpMetadata, StringTable5.Lookup(-845085828), xmp.GetAuthorEmail());
        // The version field is written only when the flag1 marker was found in the old stream.
        if (flag1)
            SetIfNotNull(xmpMetadata, StringTable5.Lookup(-844359741), xmp.GetVersion());
        // Values just placed in the tree are copied back so the settings match what will be saved.
        ReadBackProperties(xmpMetadata, xmp);
        var memoryStream = new MemoryStream();
        try
        {
            // If any node fails to save, the partly filled stream is thrown away and the catalog
            // keeps its old metadata; it is replaced only after every node is written.
            var a1 = true;
            try
            {
                for (int num = 0; num < xmpMetadata.GetNodeCount(); ++num)
                    xmpMetadata.SaveNode((Stream)memoryStream, num);
            }
            catch (Exception)
            {
                a1 = false;
            }
            if (a1)
                a.GetCanvas().SetMetadata(memoryStream.ToArray(), !a.IsLocked());
        }
        finally
        {
            ((IDisposable)memoryStream).Dispose();
        }
    }

    /// <summary>
    /// Array values are copied back only when they have at least one item; the two plain text
    /// fields are copied only when they convert to a non-null string.
    /// </summary>
    private static void ReadBackProperties(XmpMetadata a, ISettingsStore b)
    {
        XmpValue xmpValue = a[StringTable5.Lookup(-844998847)];
        if (xmpValue != null)
        {
            if (xmpValue.IsArray && xmpValue.ToArray().Length != 0)
                b.SetLocation(xmpValue.ToString());
        }
        xmpValue = a[StringTable5.Lookup(-844999036)];
        if (xmpValue != null)
        {
            if (xmpValue.IsArray && xmpValue.ToArray().Length != 0)
                b.SetAuthorName(xmpValue.ToString());
        }
        xmpValue = a[StringTable5.Lookup(-844999004)];
        if (xmpValue != null)
        {
            if (xmpValue.IsArray && xmpValue.ToArray().Length != 0)
                b.SetOrganization(xmpValue.ToString());
        }
        xmpValue = a[StringTable5.Lookup(-845083545)];
        if (xmpValue != null)
        {
            var stringValue = xmpValue.ToStringValue();
            if (stringValue != null)
                b.SetContactInfo(stringValue);
        }
        xmpValue = a[StringTable5.Lookup(-845085828)];
        if (xmpValue == null)
            return;
        var stringValue1 = xmpValue.ToStringValue();
        if (stringValue1 == null)
            return;
        b.SetAuthorEmail(stringValue1);
    }

    /// <summary>
    /// Builds the hash input from the current time text, a table string and the string values of
    /// one dictionary's entries in key order; entries that are not strings add nothing.
    /// </summary>
    protected INamedNodeCollection GetDocumentIdentity(IPageContext a)
    {
        var xmp = ((IDataStream)(object)a).GetReader();
        // Starting from the current time makes the trailer differ from one run to the next.
        var str = DateTime.Now.ToString();
        var input = str + StringTable5.Lookup(-844358090);
        if (xmp.Contains(StringTable5.Lookup(-845039392)))
        {
            var nodeList = xmp.Get(StringTable5.Lookup(-845039392)).AsDictionary();
            if (nodeList != null)
            {
                foreach (string key in nodeList.Keys())
                {
                    PdfObject entry = nodeList.Get(key);
                    if (entry.AsStringObject() != null)
                        input += entry.AsStringObject().GetString();
                }
            }
        }
        var bytes = new System.Text.UnicodeEncoding().GetBytes(input);
        // BitConverter writes hyphenated hex pairs such as "1F-A0-", so the 16-character cut keeps
        // five full bytes plus one digit of the sixth, hyphens included.
        var hash = BitConverter.ToString(DigestHelper2.GetDefaultHashAlgorithm().ComputeHash(bytes));
        SetTrailer(hash);
        if (GetTrailer().Length > 16)
            SetTrailer(GetTrailer().Substring(0, 16));
        // When the entry exists, the header is the string of its first array element; otherwise
        // header and trailer are the same text.
        if (xmp.Contains(StringTable5.Lookup(-845035548)))
            SetHeader(xmp.Get(StringTable5.Lookup(-845035548)).AsArray()[0].AsStringObject().GetString());
        else
            SetHeader(GetTrailer());
        return xmp;
    }

    /// <summary>
    /// Each character goes through MathHelper.ToHex with 2 as the second argument and the pieces
    /// are joined in order; null input yields null.
    /// </summary>
    protected string ToHexString(string a)
    {
        if (a == null)
            return (string)null;
        var str = a;
        var stringBuilder = new System.Text.StringBuilder(str.Length * 2);
        for (int i = 0; i < str.Length; ++i)
        {
            char ch = str[i];
            stringBuilder.Append(MathHelper.ToHex(ch, 2));
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Creates a named object from a table string and hands it, with the stream, to the shared
    /// publisher.
    /// </summary>
    protected void PublishMetadata(IBinaryStream a)
    {
        INamedObject namedObject = PdfObjectFactory.CreateNamedObject(StringTable5.Lookup(-844229752));
        PdfObjectFactory.GetPublisher().Publish(a, namedObject);
    }
}

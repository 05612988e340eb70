/*
 * Syncs a document's info fields with its XMP metadata and holds key and IV strings for subclasses
 * that save documents. ApplyXmpMetadata runs only when a security key exists without an encrypt
 * entry and the layout contents contain at least one of three marker strings. It then registers
 * namespaces, writes the trimmed info fields and offset-adjusted dates into the XMP dictionary,
 * copies the XMP values back into the info fields, and writes the serialized schemas.
 * DeriveEncryptionKey fills the IV from a hash and takes the key from an owner entry or from the
 * IV.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

internal abstract class EncryptionHandler : ISaver {
    
    private string encryptionKey;
    
    private string encryptionIv;
    
    /// <summary>
    /// Leaves the document unchanged when there is no security key, when the key already has an
    /// encrypt entry, when there is no layout, or when no marker is found.
    /// </summary>
    public static void ApplyXmpMetadata(IAnnotationHost a) {
        string f = default;
        IStreamObject g = default;
        bool k = default, n = default;
        if (a.SecurityKey() == null || a.SecurityKey().GetEncryptEntry() != null) {
            return;
        }
        IMetadata b = PdfObjectFactory.CreateFileSpecification(a);
        if (!b.IsLocked()) {
            b.SetModifiedOn(System.DateTime.Now);
        }
        XmpDictionary c;
        int e;
        System.IO.MemoryStream h;
        IDocumentNode i = a.AcroForm();
        if (i.GetLayout() == null) {
            return;
        }
        System.IO.StreamReader j = new System.IO.StreamReader(i.GetLayout().GetContents().GetDecodedStream());
        try {
            string r = j.ReadToEnd();
            f = r;
            // n is true when any of the three markers appears; k records only the first marker,
            // and it later decides whether the trapped value is written.
            bool s = f.Contains(StringDecoder2.GetString(1581179483));
            k = s;
            bool v;
            if (!k && !f.Contains(StringDecoder2.GetString(1580247269))) {
                v = f.Contains(StringDecoder2.GetString(1581114673));
            }
            else {
                v = true;
            }
            n = v;
        }
        finally {
            ((System.IDisposable)(j)).Dispose();
        }
        if (!n) {
            return;
        }
        // Values flagged by HasWav are skipped, and any value without a PDF value gets the
        // security key as its style.
        foreach (IStreamObject w in a.SecurityKey().AsDictionary().GetValues()) {
            g = w;
            if (g.HasWav()) {
                continue;
            }
            if (g.GetPdfValue() == null) {
                g.SetStyle(a.SecurityKey());
            }
        }
        c = a.AcroForm().GetMetadata();
        // An existing metadata object is reused unless it is null or has no schemas.
        if (c == null || c.CountSchemas() == 0) {
            c = new XmpDictionary();
        }
        EnsureNamespace(c, StringDecoder2.GetString(1581142081), StringDecoder2.GetString(1581104106));
        EnsureNamespace(c, StringDecoder2.GetString(1580374367), StringDecoder2.GetString(1581222951));
        EnsureNamespace(c, StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580714233));
        EnsureNamespace(c, StringDecoder2.GetString(1581220798), StringDecoder2.GetString(1581220784));
        EnsureNamespace(c, StringDecoder2.GetString(1580696019), StringDecoder2.GetString(1581156924));
        EnsureNamespace(c, StringDecoder2.GetString(1581114842), StringDecoder2.GetString(1581139966));
        EnsureNamespace(c, StringDecoder2.GetString(1581114854), StringDecoder2.GetString(1581114865));
        EnsureNamespace(c, StringDecoder2.GetString(1581114795), StringDecoder2.GetString(1581114804));
        EnsureNamespace(c, StringDecoder2.GetString(1581158342), StringDecoder2.GetString(1581100656));
        // TrimOrNull passes null through, so an absent field stays absent and SetArrayValue or
        // SetValueIfPresent then skips it.
        b.SetAuthor(StringExtensions3.SanitizeChars(TrimOrNull(b.GetAuthor())));
        b.SetTitle(StringExtensions3.SanitizeChars(TrimOrNull(b.GetTitle())));
        b.SetKeywords(StringExtensions3.SanitizeChars(TrimOrNull(b.GetKeywords())));
        b.SetCreator(StringExtensions3.SanitizeChars(TrimOrNull(b.GetCreator())));
        // Author and title are written as Alt arrays and keywords as a Bag.
        SetArrayValue(c, StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580670824), b.GetAuthor(), ArrayKind.Alt);
        SetArrayValue(c, StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580717654), b.GetTitle(), ArrayKind.Alt);
        SetArrayValue(c, StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580714219), b.GetKeywords(), ArrayKind.Bag);
        SetValueIfPresent(c, StringDecoder2.GetString(1580247070), b.GetProducer());
        SetValueIfPresent(c, StringDecoder2.GetString(1580247053), b.GetCreator());
        {
            {
                {
                    string l = StringDecoder2.GetString(1580565946);
                    bool m;
                    try {
                        // Removes the stored offset from the creation date and then zeroes it, so
                        // the shift is applied once; e.g. 10:00 with an offset of 2 hours becomes
                        // 08:00 with offset 0. If the date arithmetic throws, the current time
                        // minus the local base UTC offset is used instead.
                        b.SetCreatedOn(b.GetCreatedOn().Add(-(b.GetTimeout())));
                        b.SetTimeout(System.TimeSpan.Zero);
                    }
                    catch (System.Exception) {
                        System.DateTime q = System.DateTime.Now;
                        b.SetCreatedOn(q.Add(-(System.TimeZoneInfo.Local.BaseUtcOffset)));
                        b.SetTimeout(System.TimeSpan.Zero);
                    }
                    // The modification date is shifted the same way, but without a fallback.
                    b.SetModifiedOn(b.GetModifiedOn().Add(-(b.GetModifiedTimeout())));
                    b.SetModifiedTimeout(System.TimeSpan.Zero);
                    b.SetSubject(StringExtensions3.SanitizeChars(b.GetSubject()));
                    SetValueIfPresent(c, StringDecoder2.GetString(1580247420), CommonHelpers.FormatDate(b.GetCreatedOn(), l));
                    SetValueIfPresent(c, StringDecoder2.GetString(1580247307), CommonHelpers.FormatDate(b.GetModifiedOn(), l));
                    SetValueIfPresent(c, StringDecoder2.GetString(1580247318), b.GetSubject());
                    if (k) {
                        SetValueIfPresent(c, StringDecoder2.GetString(1581096780), b.GetTrapped());
                    }
                    // Runs after every write, so the info fields end up matching what the XMP
                    // dictionary now holds.
                    CopyXmpToInfo(c, b);
                    h = new System.IO.MemoryStream();
                    {
                        try {
                            // If any schema fails to serialize, m turns false and nothing is
                            // written, so partial output is dropped.
                            m = true;
                            try {
                                for (e = 0; (e < c.GetSchemaCount()); e = (e + 1)) {
                                    c.SaveSchema(h, e);
                                }
                            }
                            catch (System.Exception) {
                                m = false;
                            }
                            if (m) {
                                a.AcroForm().PaintBytes(h.ToArray(), !a.IsModified());
                            }
                        }
                        finally {
                            ((System.IDisposable)(h)).Dispose();
                        }
                    }
                }
            }
        }
    }
    
    private static void EnsureNamespace(XmpDictionary a, string b, string c) {
        if ((a.FindNamespace(b) == null)) {
            a.RegisterNamespace(b, c);
        }
    }
    
    /// <summary>
    /// A null value leaves any existing entry in place.
    /// </summary>
    private static void SetValueIfPresent(XmpDictionary a, string b, string c) {
        if ((c != null)) {
            a[b] = new DraneZo.XmpValue(c, true);
        }
    }
    
    /// <summary>
    /// Builds a one-item array field, attaches a fixed child field to its first item, removes the
    /// existing entry under the formatted key and then adds the new field, so the old value is
    /// replaced rather than duplicated.
    /// </summary>
    private static void SetArrayValue(XmpDictionary a, string b, string c, string d, ArrayKind e) {
        if ((d == null)) {
            return;
        }
        ArrayField f = new ArrayField(new DraneZo.XmpField(b, c, a.FindNamespace(b), new DraneZo.XmpValue[] {
                    new DraneZo.XmpValue(d, true)}), ((INamespaceResolver2)(a.GetCurrentSchema())), e);
        DraneZo.XmpField g = new DraneZo.XmpField(StringDecoder2.GetString(1580712225), StringDecoder2.GetString(1580674059), StringDecoder2.GetString(1580375901), ((DraneZo.XmpValue)(StringDecoder2.GetString(1581114657))));
        f[0].AddChildField(g);
        a.Remove(string.Format(StringDecoder2.GetString(1580289442), b, c));
        a.GetCurrentSchema().Add(f);
    }
    
    private static string TrimOrNull(string a) {
        if ((a != null)) {
            return a.Trim();
        }
        return null;
    }
    
    /// <summary>
    /// The first three entries are copied only when they are non-empty arrays; creator and subject
    /// are copied only when their string value is not null.
    /// </summary>
    private static void CopyXmpToInfo(XmpDictionary a, IMetadata b) {
        DraneZo.XmpValue c = a[StringDecoder2.GetString(1580465449)];
        if ((c != null)) {
            if ((c.IsArray && c.ToArray().Length != 0)) {
                b.SetAuthor(c.ToString());
            }
        }
        c = a[StringDecoder2.GetString(1580465516)];
        if ((c != null)) {
            if ((c.IsArray && c.ToArray().Length != 0)) {
                b.SetTitle(c.ToString());
            }
        }
        c = a[StringDecoder2.GetString(1580465420)];
        if ((c != null)) {
            if ((c.IsArray && c.ToArray().Length != 0)) {
                b.SetKeywords(c.ToString());
            }
        }
        c = a[StringDecoder2.GetString(1580247053)];
        if ((c != null)) {
            string d = c.ToStringValue();
            if ((d != null)) {
                b.SetCreator(d);
            }
        }
        c = a[StringDecoder2.GetString(1580247318)];
        if ((c != null)) {
            string e = c.ToStringValue();
            if ((e != null)) {
                b.SetSubject(e);
            }
        }
    }
    
    /// <summary>
    /// Key and IV start as empty strings rather than null.
    /// </summary>
    protected EncryptionHandler() {
        this.SetEncryptionKey(string.Empty);
        this.SetEncryptionIv(string.Empty);
    }
    
    protected string GetEncryptionKey() {
        return this.encryptionKey;
    }
    
    protected void SetEncryptionKey(string a) {
        this.encryptionKey = a;
    }
    
    protected string GetEncryptionIv() {
        return this.encryptionIv;
    }
    
    protected void SetEncryptionIv(string a) {
        this.encryptionIv = a;
    }
    
    /// <summary>
    /// Hashes the current time text, a fixed suffix and the text of every child entry with one, all
    /// encoded as UTF-16. The hash's dash-separated hex form is then cut to 16 characters, e.g.
    /// "1F-A0-3C-7D-22-9", so the IV differs between calls. Returns the owner map.
    /// </summary>
    protected INamedValueMap DeriveEncryptionKey(IAnnotationHost a) {
        INamedValueMap b = ((IDataStreamSource)(a)).GetOwner();
        string c = System.DateTime.Now.ToString();
        c = (c + StringDecoder2.GetString(1581114472));
        if (b.ContainsKey(StringDecoder2.GetString(1580230507))) {
            INamedValueMap d = b.GetChild(StringDecoder2.GetString(1580230507)).AsDictionary();
            if ((d != null)) {
                foreach (string f in d.Keys()) {
                    IStreamObject e = d.GetChild(f);
                    if ((e.GetEpg() != null)) {
                        c = (c + e.GetEpg().ToText());
                    }
                }
            }
        }
        {
            byte[] g = new System.Text.UnicodeEncoding().GetBytes(c);
            {
                string h = System.BitConverter.ToString(DigestAlgorithms.CreateDefaultHashAlgorithm().ComputeHash(g));
                this.SetEncryptionIv(h);
                if ((this.GetEncryptionIv().Length > 16)) {
                    this.SetEncryptionIv(this.GetEncryptionIv().Substring(0, 16));
                }
                // The key comes from the first item of the named entry when that entry exists;
                // otherwise the key equals the IV.
                if (b.ContainsKey(StringDecoder2.GetString(1580231791))) {
                    this.SetEncryptionKey(b.GetChild(StringDecoder2.GetString(1580231791)).GetSdl()[0].GetEpg().ToText());
                }
                else {
                    this.SetEncryptionKey(this.GetEncryptionIv());
                }
                return b;
            }
        }
    }
    
    /// <summary>
    /// Returns null for null input; otherwise each char is formatted by FormatHexChars with width
    /// 2, so the buffer is sized at twice the input length.
    /// </summary>
    protected string ToHexString(string a) {
        if ((a == null)) {
            return null;
        }
        string b = a;
        System.Text.StringBuilder c = new System.Text.StringBuilder((b.Length * 2));
        for (int d = 0; (d < b.Length); d = (d + 1)) {
            c.Append(PdfUtility.FormatHexChars(b[d], 2));
        }
        return c.ToString();
    }
    
    protected void WriteDocument(IByteWriter a) {
        ITextNode b = PdfObjectFactory.CreateComment(StringDecoder2.GetString(1581234182));
        PdfObjectFactory.CreateDefaultFontSet().Write(a, b);
    }
    
    /// <summary>
    /// Builds the same comment as WriteDocument, but writes it asynchronously.
    /// </summary>
    protected System.Threading.Tasks.Task WriteDocumentAsync(IByteWriter a) {
        ITextNode b = PdfObjectFactory.CreateComment(StringDecoder2.GetString(1581234182));
        return PdfObjectFactory.CreateDefaultFontSet().WriteAsync(a, b);
    }
    
    public abstract void Save(IByteWriter p0, IAnnotationHost p1, DraneZo.SaveOptions p2);
    
    public abstract System.Threading.Tasks.Task SaveAsync(IByteWriter p0, IAnnotationHost p1, DraneZo.SaveOptions p2, System.Threading.CancellationToken p3);
}

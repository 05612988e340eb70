/*
 * Groups several independent helpers. A content node renders its token text, either directly or by
 * walking its child nodes. A stream fingerprint compares streams by digest, length and bytes. A
 * string pair has value equality. A keyword property descriptor has a fixed registry of accepted
 * values. A compliance element fills in invoice files and XMP metadata when the target format is
 * ZUGFeRD. An XPath result wrapper refuses to keep iterating after its owner document's revision
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;

/// <summary>
/// A node whose Content is either a Token2 or any other object. Kind, Level and Offset always read
/// 0, their setters discard the value, and Parent is always null.
/// </summary>
internal sealed class ContentNode5 : BaseNode2
{
    public object Content;
    /// <summary>
    /// Optional tokens whose text BuildText writes before the node's own text. A null list is
    /// treated as empty.
    /// </summary>
    public System.Collections.Generic.IList<Token2> Parts;

    public ContentNode5(object content)
    {
        Content = content;
    }

    public override int Kind
    {
        get
        {
            return 0;
        }
    }

    public override string Text
    {
        get
        {
            return ToString();
        }
    }

    /// <summary>
    /// The empty setter means assignments are ignored, so Level keeps reading 0.
    /// </summary>
    public override int Level
    {
        get
        {
            return 0;
        }
        set
        {
        }
    }

    public override int Offset
    {
        get
        {
            return 0;
        }
        set
        {
        }
    }

    public override IPropertyList Parent()
    {
        return null;
    }

    /// <summary>
    /// Token content gives the token's text, except that an unset token gives a fixed marker
    /// string. Any other content uses its own ToString.
    /// </summary>
    public override string ToString()
    {
        if (Content is Token2)
        {
            Token2 token = (Token2) Content;
            // BuildText compares against this same marker so that an unset token adds nothing to
            // the built text.
            if (token.Kind == DefaultValues.Unset) { return StringDecoder2.GetString(1580706460); }
            return token.Text;
        }
        return Content.ToString();
    }

    /// <summary>
    /// Concatenates each Parts token's text in list order, then this node's text unless it is the
    /// marker. Example: Parts "a","b" with content token "c" gives "abc". If the content token is
    /// unset, it gives "ab".
    /// </summary>
    public string BuildText()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        if (Parts != null)
        {
            int index = 0;
            while (index < Parts.Count)
            {
                Token2 part = Parts[index];
                builder.Append(part.Text);
                index++;
            }
        }
        string text = ToString();
        // String != compares by value, so any string equal to the marker is left out, not just the
        // same instance.
        if (text != StringDecoder2.GetString(1580706460))
        {
            builder.Append(text);
        }
        return builder.ToString();
    }

    public string ToFlatString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        AppendTo(builder);
        return builder.ToString();
    }

    /// <summary>
    /// A node with token content adds its BuildText and stops, so its Children are never visited.
    /// Other nodes recurse depth-first through Children in order. Each child is cast to
    /// ContentNode5, so a child of another type throws InvalidCastException.
    /// </summary>
    public void AppendTo(System.Text.StringBuilder builder)
    {
        if (Content is Token2)
        {
            builder.Append(BuildText()); return;
        }
        // Null Children counts as no children, which ends the recursion at leaf nodes.
        for (int index = 0; Children != null && index < Children.Count; index++) { ((ContentNode5)Children[index]).AppendTo(builder); }
    }
}

/// <summary>
/// Identifies a stream by its length and a digest string, and keeps the stream itself so that
/// matching digests can be confirmed byte by byte.
/// </summary>
internal class StreamFingerprint
{
    private readonly int length;
    private readonly string hash;
    private System.IO.Stream stream;

    /// <summary>
    /// The stream must be seekable. It is rewound before hashing, its Length is cast to int, and
    /// ComputeHashString rewinds it again afterwards. The same stream object is kept, not a copy.
    /// </summary>
    public StreamFingerprint(System.IO.Stream source)
    {
        source.Seek(0L, System.IO.SeekOrigin.Begin);
        length = (int) source.Length;
        hash = ComputeHashString(source);
        stream = source;
    }

    /// <summary>
    /// The cheap checks come first: the digest string, then the length. Because &amp;&amp;
    /// short-circuits, the byte comparison only runs when both match. That comparison moves the
    /// position of both streams.
    /// </summary>
    public bool EqualsFingerprint(StreamFingerprint other)
    {
        if ((object) other == null)
        {
            return false;
        }
        if ((object) this == (object) other)
        {
            return true;
        }
        // object.Equals on the two strings compares values and tolerates a null digest.
        return object.Equals((object) other.hash, (object) hash) && other.length == length && ContentEquals(other.stream, stream);
    }

    /// <summary>
    /// The exact type must match, so an instance of a derived class never equals a
    /// StreamFingerprint.
    /// </summary>
    public override bool Equals(object other)
    {
        if (other == null)
        {
            return false;
        }
        if ((object) this == other)
        {
            return true;
        }
        if (other.GetType() != typeof(StreamFingerprint)) { return false; }
        return EqualsFingerprint((StreamFingerprint) other);
    }

    /// <summary>
    /// Combines only the digest and the length, which agrees with Equals because equal fingerprints
    /// share both.
    /// </summary>
    public override int GetHashCode()
    {
        int hashCode = hash != null ? hash.GetHashCode() : 0;
        return (hashCode * 397) ^ length;
    }

    /// <summary>
    /// object.Equals handles null on either side and then calls the Equals override. So == compares
    /// contents, not references, and two nulls are equal.
    /// </summary>
    public static bool operator ==(StreamFingerprint left, StreamFingerprint right)
    {
        return object.Equals((object) left, (object) right);
    }

    public static bool operator !=(StreamFingerprint left, StreamFingerprint right)
    {
        return !object.Equals((object) left, (object) right);
    }

    /// <summary>
    /// Hashes the whole stream with ByteSequenceHasher, then rewinds it so the next reader starts
    /// at 0. Each digest byte is formatted with the same format string, and the pieces are joined
    /// in digest order.
    /// </summary>
    protected string ComputeHashString(System.IO.Stream source)
    {
        ByteSequenceHasher hasher = new ByteSequenceHasher();
        byte[] digest = hasher.ComputeHash(source);
        source.Seek(0L, System.IO.SeekOrigin.Begin);
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for (int index = 0; index < digest.Length; index++)
        {
            builder.Append(digest[index].ToString(StringDecoder2.GetString(1580695955)));
        }
        return builder.ToString();
    }

    /// <summary>
    /// Rewinds both streams and compares them in 8-byte blocks read as Int64 values. The block
    /// count is taken from the first stream only; the lengths were already compared in
    /// EqualsFingerprint. Example: a 20-byte first stream gives Ceiling(20/8.0) = 3 blocks.
    /// </summary>
    protected bool ContentEquals(System.IO.Stream first, System.IO.Stream second)
    {
        first.Seek(0L, System.IO.SeekOrigin.Begin);
        second.Seek(0L, System.IO.SeekOrigin.Begin);
        int blockCount = (int) System.Math.Ceiling(first.Length / 8d);
        byte[] firstBlock = new byte[8];
        byte[] secondBlock = new byte[8];
        int index = 0;
        for (; index < blockCount; index++)
        {
            first.Read(firstBlock, 0, 8);
            second.Read(secondBlock, 0, 8);
            if (System.BitConverter.ToInt64(firstBlock, 0) != System.BitConverter.ToInt64(secondBlock, 0))
            {
                return false;
            }
        }
        // index continues from the block count reached by the first loop, not from zero.
        for (; index < first.Length; index++)
        {
            if (first.ReadByte() != second.ReadByte()) { return false; }
        }
        return true;
    }
}

/// <summary>
/// A pair of strings with value equality. The setters are private and only the constructor calls
/// them, so a pair cannot change after it is built.
/// </summary>
internal sealed class NamePair : System.IEquatable<NamePair>
{
    private string first;
    private string second;

    public NamePair(string first, string second)
    {
        SetFirst(first);
        SetSecond(second);
    }

    internal string First()
    {
        return first;
    }

    private void SetFirst(string value)
    {
        first = value;
    }

    internal string Second()
    {
        return second;
    }

    private void SetSecond(string value)
    {
        second = value;
    }

    /// <summary>
    /// Both parts use string ==, an ordinal value comparison in which null equals null.
    /// </summary>
    public bool Equals(NamePair other)
    {
        if ((object) other == null)
        {
            return false;
        }
        if ((object) this == (object) other)
        {
            return true;
        }
        return First() == other.First() && Second() == other.Second();
    }

    /// <summary>
    /// The as-cast turns a null or a non-NamePair argument into false. A real pair goes on to the
    /// typed Equals.
    /// </summary>
    public override bool Equals(object other)
    {
        if ((object) this == other)
        {
            return true;
        }
        NamePair pair = other as NamePair;
        if (pair != null)
        {
            return Equals(pair);
        }
        return false;
    }

    /// <summary>
    /// A null part hashes as 0. Multiplying the first hash by 397 before the XOR makes (a,b) and
    /// (b,a) usually hash differently.
    /// </summary>
    public override int GetHashCode()
    {
        int firstHash = First() != null ? First().GetHashCode() : 0;
        int secondHash = Second() != null ? Second().GetHashCode() : 0;
        return (firstHash * 397) ^ secondHash;
    }
}

/// <summary>
/// Describes a keyword-valued property that is inherited. Its accepted keywords come from a
/// registry shared by all instances.
/// </summary>
internal sealed class AttributeMap : NamedValueParser
{
    /// <summary>
    /// Filled once in the static constructor with ten name-to-value entries and never changed
    /// afterwards.
    /// </summary>
    private static Registry2<CssValue3> knownValues;

    static AttributeMap()
    {
        knownValues = new Registry2<CssValue3>();
        knownValues.Register(StringDecoder2.GetString(1580411145), ValueCatalog.Palette.Option1);
        knownValues.Register(StringDecoder2.GetString(1580411156), ValueCatalog.Palette.Option2);
        knownValues.Register(StringDecoder2.GetString(1580411174), ValueCatalog.Palette.Option3);
        knownValues.Register(StringDecoder2.GetString(1580579277), ValueCatalog.Palette.Option4);
        knownValues.Register(StringDecoder2.GetString(1580411186), ValueCatalog.Palette.Option5);
        knownValues.Register(StringDecoder2.GetString(1580674877), ValueCatalog.Palette.Option6);
        knownValues.Register(StringDecoder2.GetString(1580455509), ValueCatalog.Palette.Option7);
        knownValues.Register(StringDecoder2.GetString(1580467970), ValueCatalog.Palette.Option8);
        knownValues.Register(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.Option9);
        knownValues.Register(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Option10);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580724505);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Keyword;
    }

    public override bool IsInherited()
    {
        return true;
    }

    /// <summary>
    /// The initial value is the same value registered under the first keyword name.
    /// </summary>
    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Option1;
    }

    public override Registry2<CssValue3> GetKnownValues()
    {
        return knownValues;
    }
}

/// <summary>
/// Extends the base annotation compliance checks. When the target format is ZUGFeRD, it makes sure
/// an invoice file is embedded and described by an XMP extension schema, reporting each gap it
/// finds or repairs.
/// </summary>
internal sealed class ZugferdCompliance : AnnotationElementBase
{
    /// <summary>
    /// Empty override, so file attachment annotations get no processing from this class.
    /// </summary>
    protected override void ProcessFileAttachment(DraneZo.Annotations.FileAttachmentAnnotation annotation)
    {
    }

    /// <summary>
    /// The base formatting runs first. The invoice metadata check is added only for the ZUGFeRD
    /// target.
    /// </summary>
    protected override void ApplyFormat()
    {
        base.ApplyFormat();
        if (TargetFormat == DraneZo.PdfFormat.ZUGFeRD) { CheckInvoiceMetadata(); }
    }

    /// <summary>
    /// Builds an array of file specifications and adds it to the catalog. Nothing is done when the
    /// document cannot be modified, or when there are no embedded files and no attachments.
    /// </summary>
    protected override void UpdateAssociatedFiles(System.Collections.Generic.List<IChannelState> attachments)
    {
        if (!CanModify() || SourceDocument.EmbeddedFiles.Count + attachments.Count == 0)
        {
            return;
        }
        DraneZo.FileSpecification specification;
        System.Collections.Generic.HashSet<IChannelState> entries;
        // The array is created against the document catalog it will be added to.
        JsonArrayNode files = new JsonArrayNode((DocumentContext) SourceDocument.rawDocument.GetCatalog());
        entries = new System.Collections.Generic.HashSet<IChannelState>();
        // Embedded files are included only when the collection reports pending changes, and Update
        // runs before it is enumerated. The HashSet keeps an engine object that appears both there
        // and in attachments only once.
        if (SourceDocument.EmbeddedFiles.NeedsUpdate())
        {
            SourceDocument.EmbeddedFiles.Update();
            foreach (DraneZo.FileSpecification embedded in SourceDocument.EmbeddedFiles)
            {
                entries.Add(embedded.GetEngineObject());
            }
        }
        foreach (IChannelState attachment in attachments)
        {
            entries.Add(attachment);
        }
        // HashSet enumeration order is not defined, so the array's order need not follow the order
        // in which entries were added.
        foreach (IChannelState entry in entries)
        {
            specification = new DraneZo.FileSpecification((IStreamObject) entry);
            // Missing defaults are filled in: the Unicode name from Name, None becomes
            // Unspecified, and an empty MIME type is chosen by the lower-cased extension.
            if (specification.UnicodeName == null)
            {
                specification.UnicodeName = specification.Name;
            }
            if (specification.AFRelationship == DraneZo.AFRelationship.None)
            {
                specification.AFRelationship = DraneZo.AFRelationship.Unspecified;
            }
            if (string.IsNullOrEmpty(specification.MIMEType))
            {
                specification.MIMEType = System.IO.Path.GetExtension(specification.Name).ToLowerInvariant() == StringDecoder2.GetString(1580669796) ? StringDecoder2.GetString(1580375344) : StringDecoder2.GetString(1580280429);
            }
            files.Add((IStreamObject) specification.GetEngineObject());
        }
        // The finished array goes into the catalog dictionary under a fixed key.
        SourceDocument.rawDocument.GetCatalog().AsDictionary().Add(StringDecoder2.GetString(1581098779), (IStreamObject) files);
    }

    /// <summary>
    /// Always false, so this element never reports a document as already compliant.
    /// </summary>
    protected override bool IsCompliantFormat(DraneZo.Document document, System.Nullable<DraneZo.PdfFormat> format)
    {
        return false;
    }

    /// <summary>
    /// Stops with a report entry when nothing is embedded. Otherwise it takes the invoice file name
    /// from the XMP property if present. If not, it uses the first embedded file that matches by
    /// MIME type or by lower-cased extension, marks that file Alternative and sets its MIME type.
    /// </summary>
    private void CheckInvoiceMetadata()
    {
        if (SourceDocument.EmbeddedFiles.Count < 1)
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581098770), null, null, StringDecoder2.GetString(1581098809), false, null);
            return;
        }
        string invoiceFileName;
        DraneZo.XmpPdfAExtensionSchema schema;
        DraneZo.XmpValue value;
        if (SourceDocument.Metadata.TryGetValue(XmpDictionary.MakeKey(StringDecoder2.GetString(1581098986), StringDecoder2.GetString(1581099005)), out value))
        {
            invoiceFileName = value.ToStringValue();
        }
        else
        {
            invoiceFileName = string.Empty;
            foreach (DraneZo.FileSpecification file in SourceDocument.EmbeddedFiles)
            {
                if (file.MIMEType != StringDecoder2.GetString(1580375344)
                    && !(System.IO.Path.GetExtension(file.Name).ToLowerInvariant() == StringDecoder2.GetString(1580669796)))
                {
                    continue;
                }
                file.AFRelationship = DraneZo.AFRelationship.Alternative;
                file.MIMEType = StringDecoder2.GetString(1580375344);
                // GetFileName drops any directory part, so only the bare file name is stored in
                // the metadata.
                invoiceFileName = System.IO.Path.GetFileName(file.Name);
                break;
            }
            if (string.IsNullOrEmpty(invoiceFileName))
            {
                WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581098770), null, null, StringDecoder2.GetString(1581098809), false, null);
                return;
            }
        }
        {
            // When the schema is missing, inspect-only mode clears Succeeded and reports.
            // Otherwise it adds a new schema and writes all four properties, returning before
            // validation because their values were just written.
            if (!SourceDocument.Metadata.ExtensionFields.ContainsKey(StringDecoder2.GetString(1581098986)))
            {
                if (InspectOnly)
                {
                    Succeeded = false;
                    WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581098770), null, null, StringDecoder2.GetString(1581098890), true, null);
                    return;
                }
                schema = CreateInvoiceSchema();
                SourceDocument.Metadata.ExtensionFields.Add(StringDecoder2.GetString(1581098986), schema);
                SourceDocument.Metadata[XmpDictionary.MakeKey(StringDecoder2.GetString(1581098986), StringDecoder2.GetString(1581099005))] = new DraneZo.XmpValue(invoiceFileName, true);
                SourceDocument.Metadata[XmpDictionary.MakeKey(StringDecoder2.GetString(1581098986), StringDecoder2.GetString(1580459948))] = new DraneZo.XmpValue(StringDecoder2.GetString(1581098919));
                SourceDocument.Metadata[XmpDictionary.MakeKey(StringDecoder2.GetString(1581098986), StringDecoder2.GetString(1581098933))] = new DraneZo.XmpValue(StringDecoder2.GetString(1581098562));
                SourceDocument.Metadata[XmpDictionary.MakeKey(StringDecoder2.GetString(1581098986), StringDecoder2.GetString(1581236023))] = new DraneZo.XmpValue(StringDecoder2.GetString(1580670058));
                return;
            }
            // An existing schema is checked against the file name found above, whether it came
            // from the metadata or from the file search.
            ValidateInvoiceSchema(SourceDocument.Metadata.ExtensionFields[StringDecoder2.GetString(1581098986)], invoiceFileName);
        }
    }

    /// <summary>
    /// Repairs each of the four schema properties that is missing, writing its default value. The
    /// file-name property is also rewritten when it names no embedded file. Every repair but the
    /// last is reported.
    /// </summary>
    private void ValidateInvoiceSchema(DraneZo.XmpPdfAExtensionSchema schema, string invoiceFileName)
    {
        DraneZo.XmpPdfAExtensionProperty fileNameProperty = schema.GetProperty(StringDecoder2.GetString(1581099005));
        if (fileNameProperty == null)
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581098770), null, null, StringDecoder2.GetString(1581098579), true, null);
            SourceDocument.Metadata[XmpDictionary.MakeKey(StringDecoder2.GetString(1581098986), StringDecoder2.GetString(1581099005))] = new DraneZo.XmpValue(invoiceFileName, true);
        }
        else
        {
            string fileName = fileNameProperty.Value;
            // FindByName returning null means the name stored in the schema matches none of the
            // embedded files.
            if (SourceDocument.EmbeddedFiles.FindByName(fileName) == null)
            {
                WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581098770), null, null, StringDecoder2.GetString(1581098579), true, null);
                SourceDocument.Metadata[XmpDictionary.MakeKey(StringDecoder2.GetString(1581098986), StringDecoder2.GetString(1581099005))] = new DraneZo.XmpValue(invoiceFileName, true);
            }
        }
        if (schema.GetProperty(StringDecoder2.GetString(1580459948)) == null)
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581098770), null, null, StringDecoder2.GetString(1581098523), true, null);
            SourceDocument.Metadata[XmpDictionary.MakeKey(StringDecoder2.GetString(1581098986), StringDecoder2.GetString(1580459948))] = new DraneZo.XmpValue(StringDecoder2.GetString(1581098919));
        }
        if (schema.GetProperty(StringDecoder2.GetString(1581236023)) == null)
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581098770), null, null, StringDecoder2.GetString(1581098695), true, null);
            SourceDocument.Metadata[XmpDictionary.MakeKey(StringDecoder2.GetString(1581098986), StringDecoder2.GetString(1581236023))] = new DraneZo.XmpValue(StringDecoder2.GetString(1580670058));
        }
        // This fourth property is filled in silently, with no report entry.
        if (schema.GetProperty(StringDecoder2.GetString(1581098933)) == null) { SourceDocument.Metadata[XmpDictionary.MakeKey(StringDecoder2.GetString(1581098986), StringDecoder2.GetString(1581098933))] = new DraneZo.XmpValue(StringDecoder2.GetString(1581098562)); }
    }

    /// <summary>
    /// Builds a schema from a fixed description plus four external properties that share the same
    /// value type string. The properties are added in the order file name, document type,
    /// conformance, version.
    /// </summary>
    private static DraneZo.XmpPdfAExtensionSchema CreateInvoiceSchema()
    {
        DraneZo.XmpPdfAExtensionSchema schema = new DraneZo.XmpPdfAExtensionSchema(
            new DraneZo.XmpPdfAExtensionSchemaDescription(StringDecoder2.GetString(1581098986), StringDecoder2.GetString(1581098740), StringDecoder2.GetString(1581098681)));
        DraneZo.XmpPdfAExtensionObject fileNameProperty = new DraneZo.XmpPdfAExtensionProperty(StringDecoder2.GetString(1581099005), string.Empty, StringDecoder2.GetString(1580483930), DraneZo.XmpPdfAExtensionCategoryType.External, StringDecoder2.GetString(1581097301));
        DraneZo.XmpPdfAExtensionObject documentTypeProperty = new DraneZo.XmpPdfAExtensionProperty(StringDecoder2.GetString(1580459948), string.Empty, StringDecoder2.GetString(1580483930), DraneZo.XmpPdfAExtensionCategoryType.External, StringDecoder2.GetString(1581097225));
        DraneZo.XmpPdfAExtensionObject conformanceProperty = new DraneZo.XmpPdfAExtensionProperty(StringDecoder2.GetString(1581236023), string.Empty, StringDecoder2.GetString(1580483930), DraneZo.XmpPdfAExtensionCategoryType.External, StringDecoder2.GetString(1581097237));
        DraneZo.XmpPdfAExtensionObject versionProperty = new DraneZo.XmpPdfAExtensionProperty(StringDecoder2.GetString(1581098933), string.Empty, StringDecoder2.GetString(1580483930), DraneZo.XmpPdfAExtensionCategoryType.External, StringDecoder2.GetString(1581097416));
        schema.Add(fileNameProperty);
        schema.Add(documentTypeProperty);
        schema.Add(conformanceProperty);
        schema.Add(versionProperty);
        return schema;
    }

    /// <summary>
    /// After the base checks, looks at each file whose dictionary has a given key and whose Params
    /// exist but lack another key. Such a file gets ModDate set to now when the document can be
    /// modified, and a report entry otherwise.
    /// </summary>
    protected override void ValidateEmbeddedFiles(DraneZo.EmbeddedFileCollection files)
    {
        base.ValidateEmbeddedFiles(files);
        foreach (DraneZo.FileSpecification file in files)
        {
            // Files without the first key, with null Params, or whose Params already have the
            // second key are skipped.
            if (!file.GetDictionary().ContainsKey(StringDecoder2.GetString(1581204485)) || (file.Params == null || file.Params.Dictionary.ContainsKey(StringDecoder2.GetString(1580230351))))
            {
                continue;
            }
            if (CanModify())
            {
                file.Params.ModDate = System.DateTime.Now;
                continue;
            }
            WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581097464), null, null, StringDecoder2.GetString(1581097359), true, null);
        }
    }

    /// <summary>
    /// A ZUGFeRD target always counts as pending, even when the base finds nothing to do.
    /// </summary>
    protected override bool HasPendingState()
    {
        if (base.HasPendingState())
        {
            return true;
        }
        return TargetFormat == DraneZo.PdfFormat.ZUGFeRD;
    }

    /// <summary>
    /// After the base XMP write, initializes a PDF 1.7 compliance handler on an XmlTextWriter over
    /// Stream.Null. Whatever XML is written to that writer is discarded, and the finally block
    /// disposes the writer even if Initialize throws.
    /// </summary>
    protected override void WriteXmp()
    {
        base.WriteXmp();
        IFormatConverter converter = PdfObjectFactory.CreateComplianceHandler(DraneZo.PdfFormat.v_1_7, null);
        System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(System.IO.Stream.Null, null);
        try {
            converter.Initialize(writer, DraneZo.PdfFormat.v_1_7, SourceDocument, InspectOnly, ErrorAction);
        } finally { ((System.IDisposable)writer).Dispose(); }
    }
}

/// <summary>
/// Wraps an XPath evaluation result and records the owner document's revision when it is created,
/// so that IterateNext can detect a changed document.
/// </summary>
[Scriptable][Tag("XPathResult")]
internal sealed class XPathResultAdapter : ObservableModel, IXPathResult
{
    private readonly ArgumentsInfo resultType;
    /// <summary>
    /// Supplies the result type used when the caller passes Any. Only four XPath result kinds are
    /// keys, so Any with another kind makes the dictionary indexer throw KeyNotFoundException.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<System.Xml.XPath.XPathResultType, ArgumentsInfo> defaultResultTypes;
    private readonly ResultFactory2 result;
    private DomDocument document;
    private ulong documentRevision;

    static XPathResultAdapter()
    {
        defaultResultTypes = new System.Collections.Generic.Dictionary<System.Xml.XPath.XPathResultType, ArgumentsInfo>();
        defaultResultTypes.Add(System.Xml.XPath.XPathResultType.Navigator, ArgumentsInfo.String);
        defaultResultTypes.Add(System.Xml.XPath.XPathResultType.Boolean, ArgumentsInfo.Boolean);
        defaultResultTypes.Add(System.Xml.XPath.XPathResultType.NodeSet, ArgumentsInfo.UnorderedNodeIterator);
        defaultResultTypes.Add(System.Xml.XPath.XPathResultType.Number, ArgumentsInfo.Number);
    }

    public XPathResultAdapter(object value, ArgumentsInfo type, System.Xml.XPath.XPathResultType xpathType, DomDocument owner)
    {
        // Example: Any with XPathResultType.NodeSet selects UnorderedNodeIterator, and that
        // resolved type is also what the factory receives.
        resultType = type != ArgumentsInfo.Any ? type : defaultResultTypes[xpathType];
        result = ResultFactory2.Create(value, resultType, xpathType, owner);
        document = owner;
        // The revision taken here is compared with the document's current revision on every
        // IterateNext call and every InvalidIteratorState read.
        documentRevision = owner.Revision;
    }

    /// <summary>
    /// Throws through ThrowHelper once the document's revision has changed. Otherwise it advances
    /// the iterator and returns null at the end, or the node under the current navigator.
    /// </summary>
    public Node4 IterateNext()
    {
        if (documentRevision != document.Revision)
        {
            ThrowHelper.ThrowError11Default();
        }
        if (!result.GetIterator().MoveNext())
        {
            return null;
        }
        return ((DocumentNodeNavigator) (object) result.GetIterator().Current).GetCurrentNode();
    }

    public ArgumentsInfo ResultType
    {
        get
        {
            return resultType;
        }
    }

    public int SnapshotLength
    {
        get
        {
            return result.GetSnapshot().Count;
        }
    }

    /// <summary>
    /// An index at or beyond the snapshot count returns null instead of throwing.
    /// </summary>
    public Node4 SnapshotItem(int index)
    {
        if (index < result.GetSnapshot().Count)
        {
            return result.GetSnapshot()[index];
        }
        return null;
    }

    /// <summary>
    /// True once the document revision differs from the recorded one. Only IterateNext acts on it;
    /// the snapshot and value accessors do not check it.
    /// </summary>
    public bool InvalidIteratorState
    {
        get
        {
            return !(documentRevision == document.Revision);
        }
    }

    /// <summary>
    /// Each value accessor hands the request straight to the result built by ResultFactory2, with
    /// no revision check.
    /// </summary>
    public double NumberValue
    {
        get
        {
            return result.GetNumber();
        }
    }

    public string StringValue
    {
        get
        {
            return result.GetString();
        }
    }

    public bool BooleanValue
    {
        get
        {
            return result.GetBoolean();
        }
    }

    public Node4 SingleNodeValue
    {
        get
        {
            return result.GetSingleNode();
        }
    }
}

/*
 * Checks and repairs the attachment and XMP extension-schema metadata of a PDF document whose
 * target format is ZUGFeRD, through hooks that the base handler calls. The same source also holds
 * smaller helpers: a switch-case syntax node, an MSB-first bit reader for Huffman-coded values, a
 * writer for a named node tree that can rename shared nodes, a header applier for HttpWebRequest,
 * a canvas element, a numeric label provider and a glyph run encoder. In the handler, a failed
 * check is reported with ReportProblem, and changes are made only where CanFix or IsCheckOnly
 * allow it, with the exceptions noted at each method.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

/// <summary>
/// Overrides base-class hooks. The base decides when each hook runs, and every override that
/// changes output first calls its base version.
/// </summary>
sealed internal class ZugferdDocumentHandler : ZugferdDocumentBase
{
    protected override void ProcessFileAttachmentAnnotation(DraneZo.Annotations.FileAttachmentAnnotation fileAttachmentAnnot) { }

    /// <summary>
    /// Base rules run first. The attachment and metadata checks only apply when the target format
    /// is ZUGFeRD.
    /// </summary>
    protected override void ApplyZugferdRules()
    {
        base.ApplyZugferdRules();
        if (TargetFormat == DraneZo.PdfFormat.ZUGFeRD)
        {
            EnsureZugferdMetadata();
        }
    }

    /// <summary>
    /// Collects file specifications from two sources into one array and stores it in the catalog
    /// dictionary. It does nothing when fixing is not allowed or when neither the document nor the
    /// given list holds any file.
    /// </summary>
    protected override void EmbedAttachmentsFromList(List<IFlowNode> fileSpecifications)
    {
        if (!CanFix() || TargetDocument.EmbeddedFiles.Count + fileSpecifications.Count == 0)
            return;

        // The array is created with the catalog as its container, so it belongs to the catalog
        // that receives it at the end.
        var af = new PdfArray2((INodeContainer)this.TargetDocument.coreDocument.GetCatalog());

        // A set, so a spec that is both in the document and in the given list is added to the
        // array once.
        var replacedSpecs = new HashSet<IFlowNode>();
        // The document's own embedded files are gathered only when it has pending changes. These
        // are applied first, so the enumeration sees the final collection.
        if (this.TargetDocument.EmbeddedFiles.HasPendingChanges())
        {
            this.TargetDocument.EmbeddedFiles.ApplyPendingChanges();
            foreach (DraneZo.FileSpecification spec in this.TargetDocument.EmbeddedFiles)
                replacedSpecs.Add(spec.GetEngineObject());
        }
        foreach (var spec in fileSpecifications)
            replacedSpecs.Add(spec);

        foreach (var spec1 in replacedSpecs)
        {
            // Each raw object is wrapped so defaults can be filled in. Only fields that are empty
            // are changed, and existing values are kept.
            var spec = new DraneZo.FileSpecification((PdfObject)spec1);
            if (spec.UnicodeName == null)
                spec.UnicodeName = spec.Name;
            if (spec.AFRelationship == DraneZo.AFRelationship.None)
                spec.AFRelationship = DraneZo.AFRelationship.Unspecified;
            // A missing MIME type is picked from the file extension, compared without regard to
            // case: a matching extension gets one type and every other extension gets a second
            // type.
            if (string.IsNullOrEmpty(spec.MIMEType))
                spec.MIMEType = Path.GetExtension(spec.Name).ToLowerInvariant() == StringTable5.Lookup(-844711502) ? StringTable5.Lookup(-844941567) : StringTable5.Lookup(-845115972);
            af.Add((PdfObject)spec.GetEngineObject());
        }

        this.TargetDocument.coreDocument.GetCatalog().GetDictionary().Add(StringTable5.Lookup(-844111970), (PdfObject)af);
    }

    protected override bool CanHandleDocument(DraneZo.Document document, DraneZo.PdfFormat? format) => false;

    /// <summary>
    /// Finds the name of the invoice attachment and makes sure the extension schema and its four
    /// values exist. The name is taken from the metadata if it is present, or else from the first
    /// embedded file that matches the expected type.
    /// </summary>
    void EnsureZugferdMetadata()
    {
        // A document with no embedded files is reported and left unchanged.
        if (this.TargetDocument.EmbeddedFiles.Count < 1)
        {
            this.ReportProblem(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844111963), null, null, StringTable5.Lookup(-844111952), false, null);
            return;
        }

        string text;
        DraneZo.XmpPdfAExtensionSchema extensionSchema;
        if (this.TargetDocument.Metadata.TryGetValue(XmpMetadata.CombineName(StringTable5.Lookup(-844113811), StringTable5.Lookup(-844113804)), out DraneZo.XmpValue metaValue))
        {
            text = metaValue.ToStringValue();
        }
        else
        {
            text = string.Empty;
            // Only the first matching file is used. A file matches on its MIME type or on its
            // extension. It is marked as the Alternative relationship and given the expected MIME
            // type. These changes are made whether or not IsCheckOnly is set.
            foreach (DraneZo.FileSpecification embeddedFile in this.TargetDocument.EmbeddedFiles)
            {
                if (embeddedFile.MIMEType == StringTable5.Lookup(-844941567) || Path.GetExtension(embeddedFile.Name).ToLowerInvariant() == StringTable5.Lookup(-844711502))
                {
                    embeddedFile.AFRelationship = DraneZo.AFRelationship.Alternative;
                    embeddedFile.MIMEType = StringTable5.Lookup(-844941567);
                    // Only the file name part is stored. For example, a name with folders in front
                    // keeps just its last segment.
                    string fileName = Path.GetFileName(embeddedFile.Name);
                    text = fileName;
                    break;
                }
            }
            if (string.IsNullOrEmpty(text))
            {
                this.ReportProblem(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844111963), null, null, StringTable5.Lookup(-844111952), false, null);
                return;
            }
        }
        // A missing schema is created and filled in when fixing is allowed. In check-only mode the
        // document is marked non-compliant instead.
        if (!this.TargetDocument.Metadata.ExtensionFields.ContainsKey(StringTable5.Lookup(-844113811)))
        {
            if (!this.IsCheckOnly)
            {
                extensionSchema = CreateExtensionSchema();
                this.TargetDocument.Metadata.ExtensionFields.Add(StringTable5.Lookup(-844113811), extensionSchema);
                // The four values are set under the same prefix as the schema key. The first value
                // holds the attachment name found above.
                this.TargetDocument.Metadata[XmpMetadata.CombineName(StringTable5.Lookup(-844113811), StringTable5.Lookup(-844113804))] = new DraneZo.XmpValue(text, true);
                this.TargetDocument.Metadata[XmpMetadata.CombineName(StringTable5.Lookup(-844113811), StringTable5.Lookup(-845006544))] = new DraneZo.XmpValue(StringTable5.Lookup(-844113878));
                this.TargetDocument.Metadata[XmpMetadata.CombineName(StringTable5.Lookup(-844113811), StringTable5.Lookup(-844113860))] = new DraneZo.XmpValue(StringTable5.Lookup(-844113707));
                this.TargetDocument.Metadata[XmpMetadata.CombineName(StringTable5.Lookup(-844113811), StringTable5.Lookup(-844230471))] = new DraneZo.XmpValue(StringTable5.Lookup(-844710732));
            }
            else
            {
                this.IsCompliant = false;
                this.ReportProblem(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844111963), null, null, StringTable5.Lookup(-844113907), true, null);
            }
        }
        else
        {
            // When a schema already exists, its declared properties are checked against the name
            // that was found.
            extensionSchema = this.TargetDocument.Metadata.ExtensionFields[StringTable5.Lookup(-844113811)];
            CheckExtensionSchema(extensionSchema, text);
        }
    }

    /// <summary>
    /// Reports and rewrites each value whose property is missing from the schema. It writes the
    /// metadata directly, without checking IsCheckOnly.
    /// </summary>
    void CheckExtensionSchema(DraneZo.XmpPdfAExtensionSchema extensionSchema, string zugferdMetaName)
    {
        DraneZo.XmpPdfAExtensionProperty property = extensionSchema.GetProperty(StringTable5.Lookup(-844113804));
        if (property == null)
        {
            this.ReportProblem(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844111963), null, null, StringTable5.Lookup(-844113690), true, null);
            this.TargetDocument.Metadata[XmpMetadata.CombineName(StringTable5.Lookup(-844113811), StringTable5.Lookup(-844113804))] = new DraneZo.XmpValue(zugferdMetaName, true);
        }
        else
        {
            string facturXFileName = property.Value;
            // A declared name that matches no embedded file is replaced by the name that was
            // found, just as if the property were missing.
            if (this.TargetDocument.EmbeddedFiles.FindByName(facturXFileName) == null)
            {
                this.ReportProblem(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844111963), null, null, StringTable5.Lookup(-844113690), true, null);
                this.TargetDocument.Metadata[XmpMetadata.CombineName(StringTable5.Lookup(-844113811), StringTable5.Lookup(-844113804))] = new DraneZo.XmpValue(zugferdMetaName, true);
            }
        }
        if (extensionSchema.GetProperty(StringTable5.Lookup(-845006544)) == null)
        {
            this.ReportProblem(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844111963), null, null, StringTable5.Lookup(-844113762), true, null);
            this.TargetDocument.Metadata[XmpMetadata.CombineName(StringTable5.Lookup(-844113811), StringTable5.Lookup(-845006544))] = new DraneZo.XmpValue(StringTable5.Lookup(-844113878));
        }
        if (extensionSchema.GetProperty(StringTable5.Lookup(-844230471)) == null)
        {
            this.ReportProblem(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844111963), null, null, StringTable5.Lookup(-844113590), true, null);
            this.TargetDocument.Metadata[XmpMetadata.CombineName(StringTable5.Lookup(-844113811), StringTable5.Lookup(-844230471))] = new DraneZo.XmpValue(StringTable5.Lookup(-844710732));
        }
        // This property is restored without a report, unlike the three before it.
        if (extensionSchema.GetProperty(StringTable5.Lookup(-844113860)) == null)
        {
            this.TargetDocument.Metadata[XmpMetadata.CombineName(StringTable5.Lookup(-844113811), StringTable5.Lookup(-844113860))] = new DraneZo.XmpValue(StringTable5.Lookup(-844113707));
        }
    }

    /// <summary>
    /// Builds the extension schema from one description and four properties. The property names
    /// match the keys that EnsureZugferdMetadata and CheckExtensionSchema read and write. Each
    /// property has an empty second argument, a shared value type and the External category.
    /// </summary>
    static DraneZo.XmpPdfAExtensionSchema CreateExtensionSchema()
    {
        DraneZo.XmpPdfAExtensionSchema schema = new DraneZo.XmpPdfAExtensionSchema(new DraneZo.XmpPdfAExtensionSchemaDescription(StringTable5.Lookup(-844113811), StringTable5.Lookup(-844113541), StringTable5.Lookup(-844113616)));
        DraneZo.XmpPdfAExtensionObject item = new DraneZo.XmpPdfAExtensionProperty(StringTable5.Lookup(-844113804), string.Empty, StringTable5.Lookup(-844767623), DraneZo.XmpPdfAExtensionCategoryType.External, StringTable5.Lookup(-844113444));
        DraneZo.XmpPdfAExtensionObject item2 = new DraneZo.XmpPdfAExtensionProperty(StringTable5.Lookup(-845006544), string.Empty, StringTable5.Lookup(-844767623), DraneZo.XmpPdfAExtensionCategoryType.External, StringTable5.Lookup(-844113536));
        DraneZo.XmpPdfAExtensionObject item3 = new DraneZo.XmpPdfAExtensionProperty(StringTable5.Lookup(-844230471), string.Empty, StringTable5.Lookup(-844767623), DraneZo.XmpPdfAExtensionCategoryType.External, StringTable5.Lookup(-844113508));
        DraneZo.XmpPdfAExtensionObject item4 = new DraneZo.XmpPdfAExtensionProperty(StringTable5.Lookup(-844113860), string.Empty, StringTable5.Lookup(-844767623), DraneZo.XmpPdfAExtensionCategoryType.External, StringTable5.Lookup(-844113329));
        schema.Add(item);
        schema.Add(item2);
        schema.Add(item3);
        schema.Add(item4);
        return schema;
    }

    /// <summary>
    /// After the base update, fills in the Params modification date of an embedded file only when
    /// the file's dictionary has the checked key, its Params exist and they lack the date key. All
    /// other files are skipped.
    /// </summary>
    protected override void UpdateEmbeddedFileDates(DraneZo.EmbeddedFileCollection embeddedFiles)
    {
        base.UpdateEmbeddedFileDates(embeddedFiles);
        foreach (DraneZo.FileSpecification embeddedFile in embeddedFiles)
        {
            if (!embeddedFile.GetEngineDictionary().ContainsKey(StringTable5.Lookup(-844185627)) || embeddedFile.Params == null || embeddedFile.Params.EngineDictionary.ContainsKey(StringTable5.Lookup(-845039036)))
                continue;

            if (CanFix())
            {
                // DateTime.Now gives local time, so the stored date depends on the machine's time
                // zone.
                embeddedFile.Params.ModDate = DateTime.Now;
            }
            else
            {
                this.ReportProblem(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844113281), null, null, StringTable5.Lookup(-844113406), true, null);
            }
        }
    }

    /// <summary>
    /// A ZUGFeRD target always needs the attachment. Otherwise the base decides.
    /// </summary>
    protected override bool RequiresZugferdAttachment() => base.RequiresZugferdAttachment() ? true : this.TargetFormat == DraneZo.PdfFormat.ZUGFeRD;

    protected override void WriteXmpMetadata()
    {
        base.WriteXmpMetadata();
        // A second conversion pass at PDF 1.7 that writes its XML to Stream.Null. The text it
        // produces is discarded, and only what Convert does to the document or reports through
        // ErrorAction remains.
        var xmpMetadataWriter = PdfObjectFactory.CreateConverter(DraneZo.PdfFormat.v_1_7, null);
        using (var xmlTextWriter = new XmlTextWriter(System.IO.Stream.Null, null))
            xmpMetadataWriter.Convert(xmlTextWriter, DraneZo.PdfFormat.v_1_7, this.TargetDocument, this.IsCheckOnly, this.ErrorAction);
    }
}
/// <summary>
/// An immutable-style node that pairs a case expression with its list of property values.
/// </summary>
sealed internal class SwitchCaseNode : Expression4
{
    readonly NodeList<PropertyValue2> caseFilter;
    AstNode caseExpression;

    /// <summary>
    /// The first argument becomes the case expression, and the list is stored as the filter without
    /// being copied.
    /// </summary>
    public SwitchCaseNode(AstNode namespaceName, NodeList<PropertyValue2> members) : base(NodeKind2.SwitchCase)
    {
        SetCaseExpression(namespaceName);
        caseFilter = members;
    }

    internal AstNode GetCaseExpression() => caseExpression;

    void SetCaseExpression(AstNode expression) => caseExpression = expression;

    internal NodeList<PropertyValue2> GetCaseFilter() => caseFilter;

    static SwitchCaseNode Create(AstNode namespaceName, NodeList<PropertyValue2> members) => new SwitchCaseNode(namespaceName, members);

    internal override Expression4 Rewrite(ref NodeSequence.NodeEnumerator parameters) => parameters.TakeNonNullOrList<PropertyValue2>((Expression4)GetCaseExpression(), GetCaseFilter());

    protected internal override object Accept(IVisitor2 visitor) => visitor.VisitSwitchCase(this);

    /// <summary>
    /// Returns the same instance when the expression is the same reference and the list holds the
    /// same items. This lets unchanged subtrees stay shared. Any difference gives a new node, and
    /// this one is left as it was.
    /// </summary>
    public SwitchCaseNode MergeSwitchCase(AstNode namespaceName, NodeList<PropertyValue2> members)
    {
        if (namespaceName == GetCaseExpression() && members.HasSameItems(GetCaseFilter()))
            return this;

        return Create(namespaceName, members);
    }
}
/// <summary>
/// Reads bits from a stream most significant bit first, one byte at a time.
/// </summary>
sealed internal class HuffmanBitReader
{
    uint currentByte;
    System.IO.Stream input;
    /// <summary>
    /// A value of -1 means no bits are buffered, so the next ReadBit fetches a new byte.
    /// </summary>
    int bitIndex = -1;

    internal HuffmanBitReader(System.IO.Stream input)
    {
        this.input = input;
    }

    /// <summary>
    /// Drops the unread bits of the current byte, so the next read starts at a byte boundary.
    /// </summary>
    internal void ResetBitIndex() => bitIndex = -1;

    uint ReadBit()
    {
        if (bitIndex == -1)
        {
            bitIndex = 7;
            // Stream.ReadByte returns -1 at end of stream. Cast to uint, that becomes 0xFFFFFFFF,
            // which is above 255 and so raises the exception.
            currentByte = (uint)input.ReadByte();
            if (currentByte > byte.MaxValue)
                throw new System.Exception(StringTable5.Lookup(-844119893));
        }
        // Bits come out from bit 7 down to bit 0. For example, the byte 0xA0 yields 1, 0, 1, 0 and
        // then four zeros.
        uint result = currentByte >> bitIndex & 1u;
        bitIndex--;
        return result;
    }

    /// <summary>
    /// Builds a prefix code one bit at a time and asks the tree for a node with that length and
    /// code. If no node ever matches, reading goes on until the stream ends and ReadBit throws.
    /// </summary>
    public bool TryDecodeValue(HuffmanTree tree, out int value)
    {
        uint num = 0u;
        int num2 = 0;
        HuffmanTree.Node node;
        do
        {
            num = (num << 1 | ReadBit());
            num2++;
            node = tree.FindNode(num2, num);
        }
        while (node == null);
        // An end-of-block node gives false, with value set to -1, and no extra bits are read.
        if (node.GetKind() == HuffmanTree.NodeKind.EndOfBlock)
        {
            value = -1;
            return false;
        }
        // Extra bits are read most significant first and added to or taken from the base value.
        // For example, base 10 with extra bits 11 (3) gives 13, or 7 for a Negative node.
        uint num3 = 0u;
        for (int i = 0; i < node.GetExtraBitCount(); i++)
        {
            num3 = (num3 << 1 | ReadBit());
        }
        value = node.GetBaseValue();
        if (node.GetKind() == HuffmanTree.NodeKind.Negative)
            value -= (int)num3;
        else
            value += (int)num3;
        return true;
    }

    /// <summary>
    /// Reads MSB-first. A count of 0 returns 0 without reading. With more than 32 bits, the
    /// earliest bits are shifted out of the uint.
    /// </summary>
    public uint ReadBits(int numBits)
    {
        uint num = 0u;
        for (int i = 0; i < numBits; i++)
        {
            num = (num << 1 | ReadBit());
        }
        return num;
    }
}
/// <summary>
/// Holds a root named node and writes it to an acceptor between a start event and an end event.
/// Before writing, it can give shared nodes unique names.
/// </summary>
sealed internal class NameAssignmentContext
{
    NamedNode storage;

    public NameAssignmentContext(NamedNode topLevelNode) => SetStorage(topLevelNode);

    public NameAssignmentContext(string @namespace) => SetStorage(new NamespaceNode(@namespace));

    internal NamedNode GetStorage() => storage;

    void SetStorage(NamedNode node) => storage = node;

    /// <summary>
    /// A fresh assigner is used on each call, so names are not remembered between writes.
    /// </summary>
    void AssignUniqueNames()
    {
        NameAssignmentContext.UniqueNameAssigner mangler = new NameAssignmentContext.UniqueNameAssigner();
        mangler.AssignNames(this);
    }

    internal void WriteTo(IElementAcceptor visitor) => WriteTo(visitor, false);

    internal void WriteTo(IElementAcceptor visitor, bool enableMangler)
    {
        if (enableMangler)
        {
            AssignUniqueNames();
        }
        visitor.Receive(new DocumentStartEvent());
        GetStorage().Write(visitor, new WriteOptions());
        visitor.Receive(new DocumentEndEvent(false));
    }

    public void Accept(IAcceptor mangler) => mangler.Accept(this);

    internal IEnumerable<NamedNode> GetItems() => GetStorage().GetItems();

    /// <summary>
    /// Walks the tree, counts which nodes are reached more than once, and gives those nodes
    /// distinct names.
    /// </summary>
    sealed class UniqueNameAssigner : NodeWalker
    {
        /// <summary>
        /// Names already given out during this pass, used to avoid collisions.
        /// </summary>
        readonly HashSet<Credentials> usedNames = new HashSet<Credentials>();
        /// <summary>
        /// Maps each node reached to whether it was reached more than once. The first visit stores
        /// false, and any later visit sets it to true.
        /// </summary>
        readonly Dictionary<NamedNode, bool> visitedNodes = new Dictionary<NamedNode, bool>();

        public UniqueNameAssigner()
        {
        }

        /// <summary>
        /// Renames only the nodes reached more than once. Nodes reached once keep their names, and
        /// those names are not added to the used set.
        /// </summary>
        public void AssignNames(NameAssignmentContext mangler)
        {
            usedNames.Clear();
            visitedNodes.Clear();
            // The walk is started through the context's Accept, which fills visitedNodes.
            mangler.Accept(this);
            Random random = new Random();
            foreach (KeyValuePair<NamedNode, bool> item in visitedNodes)
            {
                if (item.Value)
                {
                    // An empty name, or one already taken by an earlier shared node, is replaced
                    // by a random non-negative number written as text. The loop draws again until
                    // the number is unused. Random is unseeded, so the names differ between runs.
                    if (item.Key.GetName().IsEmpty() || usedNames.Contains(item.Key.GetName()))
                    {
                        Credentials uniqueName;
                        do
                        {
                            uniqueName = new Credentials(random.Next().ToString(CultureInfo.InvariantCulture));
                        }
                        while (usedNames.Contains(uniqueName));
                        usedNames.Add(uniqueName);
                        item.Key.SetName(uniqueName);
                    }
                    else
                    {
                        // The first shared node to hold a name keeps it and reserves it, so a
                        // later node with the same name gets renamed.
                        Credentials existingName = item.Key.GetName();
                        usedNames.Add(existingName);
                        item.Key.SetName(existingName);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false on the first visit and true on every later one. The callers use this to
        /// walk into a subtree only once.
        /// </summary>
        private bool MarkVisited(NamedNode node)
        {
            if (visitedNodes.TryGetValue(node, out bool value))
            {
                if (!value)
                {
                    visitedNodes[node] = true;
                }
                return true;
            }
            visitedNodes.Add(node, value: false);
            return false;
        }

        /// <summary>
        /// Namespace nodes are counted but never walked into.
        /// </summary>
        public override void Visit(NamespaceNode node) => MarkVisited(node);

        public override void Visit(FunctionNode node)
        {
            if (!MarkVisited(node))
            {
                base.Visit(node);
            }
        }

        public override void Visit(BlockNode node)
        {
            if (!MarkVisited(node))
            {
                base.Visit(node);
            }
        }
    }
}
/// <summary>
/// Handles only headers that WebHeaderCollection marks as restricted, which cannot be set through
/// the Headers collection. Two of them are mapped to the matching HttpWebRequest properties, and
/// other restricted keys are skipped. Unrestricted headers are not applied here.
/// </summary>
sealed internal class HttpWebRequestHeaderApplier : RequestHandler2<System.Net.HttpWebRequest>
{
    protected override void ApplyHeaders(System.Net.HttpWebRequest request, Aspose.Foundation.UriResolver.RequestHeaderCollection headers)
    {
        foreach (string current in headers.Keys)
        {
            if (System.Net.WebHeaderCollection.IsRestricted(current))
            {
                var name = current;
                if (name != null)
                {
                    // The key checked here is the one copied to request.Accept. The continue skips
                    // the second comparison.
                    if (name == StringTable5.Lookup(-844769068))
                    {
                        request.Accept = headers[current];
                        continue;
                    }
                    if (name == StringTable5.Lookup(-844769049))
                    {
                        request.UserAgent = headers[current];
                    }
                }
            }
        }
    }
}
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("HTMLCanvasElement")]
[Priority(PriorityLevel.Normal)]
sealed internal partial class CanvasElement : HtmlElement
{
    /// <summary>
    /// Not read by any member in this part of the class.
    /// </summary>
    object renderingContext;

    /// <summary>
    /// Write-only: the value is passed to the element's style Width, and the setter is the only
    /// accessor.
    /// </summary>
    [DomName("width")]
    public ulong Width
    {
        set => SetStyleValue(AttributeNames.Style.Width, value);
    }

    [DomName("height")]
    public ulong Height
    {
        set => SetStyleValue(AttributeNames.Style.Height, value);
    }

    /// <summary>
    /// The no-argument overloads fill in a default type and quality 1, then pass on to the fuller
    /// overloads.
    /// </summary>
    [DomName("toDataURL")]
    public string ToDataURL() => ToDataURL(StringTable5.Lookup(-844738572));

    [DomName("toDataURL")]
    public string ToDataURL(string type) => ToDataURL(type, 1d);

    [DomName("toBlob")]
    internal void ToBlob() => ToBlob(StringTable5.Lookup(-844738572));

    [DomName("toBlob")]
    internal void ToBlob(string callback) => ToBlob(callback, 1.0);

    [DomName("toBlob")]
    internal void ToBlob(string callback, double quality) { }

    /// <summary>
    /// Both overloads pass a quality of 0.25, and the single-argument one keeps the caller's type.
    /// </summary>
    internal IMeasureResult ToImageData() => ToImageData(StringTable5.Lookup(-844738572), 0.25);

    internal IMeasureResult ToImageData(string type) => ToImageData(type, 0.25);
}
/// <summary>
/// Wraps a raw uint code and shows it as a formatted label.
/// </summary>
sealed internal class NumericValue2 : IBlockProvider, INamed2
{
    uint rawValue;

    internal NumericValue2(uint code)
    {
        rawValue = code;
    }

    internal uint GetRawValue() => rawValue;

    internal void SetRawValue(uint value) => rawValue = value;

    /// <summary>
    /// The label is made by formatting the raw value with a format string from the table, so it
    /// changes whenever SetRawValue changes the value.
    /// </summary>
    public string GetLabel() => string.Format(StringTable5.Lookup(-844727493), rawValue);

    /// <summary>
    /// Returns one qualified name that pairs a fixed table name with the current label.
    /// </summary>
    public QualifiedName2[] GetTables() => new QualifiedName2[1] { new QualifiedName2(StringTable5.Lookup(-844727135), GetLabel()) };

    /// <summary>
    /// Always empty: the value has no glyphs.
    /// </summary>
    public ChildNode[] GetGlyphs() => new ChildNode[0];
}
/// <summary>
/// Encodes one text run as a tag. The tag holds the character id, the bounds, a translation matrix,
/// a header of bit widths and flags, the font, the color and the size, then a bit-packed glyph
/// index and advance for each character.
/// </summary>
sealed internal class GlyphRunRenderer : ContextHolder4
{
    public void RenderGlyphRun(TextElement textRun, short characterId)
    {
        var tag = new TagWriter(GetContext());
        tag.Begin();
        GetContextData().WriteInt16(characterId);
        // The rectangle is written in the order left, right, top, bottom, with each bound first
        // converted to an int.
        GetContextData().WriteRectangle(UnitConverter2.ToInt(textRun.GetBounds().Left), UnitConverter2.ToInt(textRun.GetBounds().Right), UnitConverter2.ToInt(textRun.GetBounds().Top), UnitConverter2.ToInt(textRun.GetBounds().Bottom));
        TransformMatrix2 matrix = new TransformMatrix2();
        // Only the run origin goes into the matrix. The glyph positions come from the advances
        // written below.
        matrix.Translate(UnitConverter2.ToInt(textRun.GetOrigin().X), UnitConverter2.ToInt(textRun.GetOrigin().Y), System.Drawing.Drawing2D.MatrixOrder.Prepend);
        GetContextData().WriteMatrix(matrix);
        FontData2 fontData = textRun.GetFont().GetFontData();
        FontGlyphTable glyphTable = GetContext().GetGlyphTable(fontData);
        // Both arrays are filled for each character: the glyph index from the font's table, and
        // the advance at the run's font size.
        int[] array = new int[textRun.GetCharacters().Length];
        int[] array2 = new int[textRun.GetCharacters().Length];
        for (int i = 0; i < textRun.GetCharacters().Length; i++)
        {
            int num = glyphTable.GetGlyphIndex(textRun.GetCharacters()[i]);
            array[i] = num;
            array2[i] = glyphTable.GetAdvance(textRun.GetCharacters()[i], textRun.GetFont().GetSize());
        }
        // Field widths large enough for the values in each array. The glyph indices are written
        // unsigned and the advances signed, using these widths.
        int num2 = PathEncoder2.GetBitCount(array);
        int num3 = PathEncoder2.GetBitCount(array2);
        GetContextData().WriteByte((byte)num2);
        GetContextData().WriteByte((byte)num3);
        // These six fields take 1+3+1+1+1+1 = 8 bits, which is exactly one byte, so the font id
        // that follows starts on a byte boundary.
        GetContextData().WriteBits(1, 1, false);
        GetContextData().WriteBits(0, 3, false);
        GetContextData().WriteBits(1, 1, false);
        GetContextData().WriteBits(1, 1, false);
        GetContextData().WriteBits(0, 1, false);
        GetContextData().WriteBits(0, 1, false);
        GetContextData().WriteInt16(GetContext().GetFontId(fontData));
        GetContextData().WriteColor(textRun.GetColor());
        GetContextData().WriteInt16((short)UnitConverter2.ToInt(textRun.GetFont().GetSize()));
        // The glyph count is stored in one byte. The cast keeps only the low 8 bits, so runs
        // longer than 255 characters do not fit.
        GetContextData().WriteByte((byte)array.Length);
        for (int i = 0; i < array.Length; i++)
        {
            GetContextData().WriteBits(array[i], num2, false);
            GetContextData().WriteSignedBits(array2[i], num3, false);
        }
        // A zero byte after the glyph records. FlushBits then pads any partly filled byte before
        // the tag is closed with its type.
        GetContextData().WriteBits(0, 8, false);
        GetContextData().FlushBits();
        tag.End(TagType.DefineText);
    }
}
